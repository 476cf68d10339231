<?xml version="1.0" encoding="utf-8"?>
<!-- Implant report: turns the serialized ImplantEntries into HTML. reportType Summary gives one
     table row per implant, Detailed one section per implant with its devices and comments;
     selectedOnly keeps only the entry flagged Selected. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes"/>
  <xsl:param name="reportType" select="'Summary'"/>
  <xsl:param name="selectedOnly" select="'false'"/>
  <xsl:variable name="entries" select="/ImplantEntries/ImplantEntry[$selectedOnly != 'true' or Selected = 'true']"/>

  <xsl:template match="/ImplantEntries">
    <html>
      <head>
        <title>Implantable Devices - <xsl:value-of select="$reportType"/></title>
        <style>body{font-family:Segoe UI,sans-serif;font-size:10pt} table{border-collapse:collapse} td,th{border:1px solid #999;padding:2px 6px;text-align:left;vertical-align:top}</style>
      </head>
      <body>
        <h2>Implantable Devices <xsl:value-of select="$reportType"/> Report</h2>
        <p>
          Patient: <xsl:value-of select="ExtractInfo/PatientName"/> (HRN <xsl:value-of select="ExtractInfo/PatientHRN"/>)<br/>
          Requested by <xsl:value-of select="ExtractInfo/Requestor"/> at <xsl:value-of select="ExtractInfo/RequestLocation"/> on <xsl:value-of select="ExtractInfo/RequestDate"/>
        </p>
        <xsl:choose>
          <xsl:when test="$reportType = 'Summary'">
            <table>
              <tr><th>Implant Date</th><th>Category</th><th>Body Site</th><th>Description</th><th>Status</th><th>Facility</th><th>Implanter</th></tr>
              <xsl:for-each select="$entries">
                <tr>
                  <td><xsl:value-of select="ImplantDate/External"/></td>
                  <td><xsl:value-of select="Category/Name"/></td>
                  <td><xsl:value-of select="BodySite/EasyText"/></td>
                  <td><xsl:value-of select="Description"/></td>
                  <td><xsl:value-of select="Status"/></td>
                  <td><xsl:value-of select="Facility/Name"/></td>
                  <td><xsl:value-of select="ImplantedBy/Name"/></td>
                </tr>
              </xsl:for-each>
            </table>
          </xsl:when>
          <xsl:otherwise>
            <xsl:apply-templates select="$entries"/>
          </xsl:otherwise>
        </xsl:choose>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="ImplantEntry">
    <h3><xsl:value-of select="Description"/> (<xsl:value-of select="Status"/>)</h3>
    <table>
      <tr><th>Implant Date</th><td><xsl:value-of select="ImplantDate/External"/></td></tr>
      <tr><th>Category</th><td><xsl:value-of select="Category/Name"/></td></tr>
      <tr><th>Body Site</th><td><xsl:value-of select="BodySite/EasyText"/></td></tr>
      <tr><th>Procedure</th><td><xsl:value-of select="Procedure/CodeSet"/><xsl:text> </xsl:text><xsl:value-of select="Procedure/Code"/><xsl:text> </xsl:text><xsl:value-of select="Procedure/Desc"/></td></tr>
      <tr><th>Problem</th><td><xsl:value-of select="AssocProblem/Name"/></td></tr>
      <tr><th>Facility</th><td><xsl:value-of select="Facility/Name"/></td></tr>
      <tr><th>Implanter</th><td><xsl:value-of select="ImplantedBy/Name"/></td></tr>
      <tr><th>Entered</th><td><xsl:value-of select="EnteredDate/External"/> by <xsl:value-of select="EnteredBy/Name"/></td></tr>
      <xsl:if test="Status != 'Active'">
        <tr><th>Inactive</th><td><xsl:value-of select="InactiveInfoDateStr"/><xsl:text> </xsl:text><xsl:value-of select="InactiveInfoReason"/></td></tr>
      </xsl:if>
      <tr><th>Comments</th><td><xsl:for-each select="Comments/Comment"><xsl:value-of select="."/><br/></xsl:for-each></td></tr>
    </table>
    <xsl:if test="Devices/Device">
      <table>
        <tr><th>Brand / Model</th><th>Company</th><th>Device ID</th><th>Lot</th><th>Serial</th><th>Expires</th><th>SNOMED CT</th><th>GMDN</th><th>MRI Safety</th></tr>
        <xsl:for-each select="Devices/Device">
          <tr>
            <td><xsl:value-of select="BrandName"/> / <xsl:value-of select="Version_Model"/></td>
            <td><xsl:value-of select="CompanyName"/></td>
            <td><xsl:value-of select="ID"/></td>
            <td><xsl:value-of select="Lot_Batch"/></td>
            <td><xsl:value-of select="SerialNumber"/></td>
            <td><xsl:value-of select="ExpirationDate/External"/></td>
            <td><xsl:value-of select="SNOMED_CT_CODE"/><xsl:text> </xsl:text><xsl:value-of select="SNOMED_CT_DESC"/></td>
            <td><xsl:value-of select="GMDN_PT_Name"/></td>
            <td><xsl:value-of select="MRI_Safety_Info"/></td>
          </tr>
        </xsl:for-each>
      </table>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
