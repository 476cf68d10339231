/*
 * The implant list as the desktop hosts it and the device confirmation screen.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Broker;
using RenbeLia.Models;
using RenbeLia.Views;
using Xunit;

namespace RenbeLia.Tests
{
    public class ImplantListTests
    {
        /// <summary>
        /// These are the patient's three implants. The dental one is listed only when all implants
        /// are shown.
        /// </summary>
        private static readonly string Hip = "Total hip replacement, right", Pacemaker = "Dual chamber pacemaker", Dental = "Dental implant, lower jaw";

        [Fact]
        public void ListShowsActiveImplantsByDateAndAllWithTheToggle() => TestHost.OnUi(() =>
        {
            using (TestHost host = new TestHost())
            {
                // By default only active implants are listed, ordered by date.
                Assert.Equal(new[] { Hip, Pacemaker }, host.Shown);
                // Checking Show All adds the dental implant, and the date order still holds.
                TestHost.Field<ToolStripButton>(host.List, "btnShowAll").Checked = true;
                Assert.Equal(new[] { Dental, Hip, Pacemaker }, host.Shown);
                // The DeviceType_BodySite cell puts the device type and the body site on two
                // lines.
                Assert.Equal("Orthopedic" + Environment.NewLine + "Hip", host.Grid.MasterTemplate.ChildRows[1].Cells["DeviceType_BodySite"].Value);
            }
        });

        [Fact]
        public void RefreshReloadsAndCommittedRereadsThePatient() => TestHost.OnUi(() =>
        {
            using (TestHost host = new TestHost())
            {
                string xml = "<ImplantEntry><PatientDFN>1</PatientDFN><Category>2</Category><Description>Loop recorder</Description><ImplantDate>3240300</ImplantDate></ImplantEntry>";
                // The entry is saved straight at the broker, which replies "1". The list does not
                // show it until it reloads.
                Assert.Equal("1", string.Join("", RpcServer.Call("BEHOIMP SAVE", new object[] { new[] { xml } })));
                Assert.DoesNotContain("Loop recorder", host.Shown);
                // The local REFRESH event makes the list load again, now with the new entry.
                Desktop.Session.Current.EventFireLocal("REFRESH", "");
                Assert.Equal(new[] { Hip, Pacemaker, "Loop recorder" }, host.Shown);
                // Pending(false) returns "", so nothing waits to be saved.
                Assert.Equal("", host.Container.Pending(false));

                // After patient 2 is selected, Committed makes the list read that patient's
                // implants.
                Desktop.Session.Current.SelectPatient(2);
                host.Container.Committed();
                Assert.Equal(new[] { "Total knee replacement, left" }, host.Shown);
            }
        });

        [Fact]
        public void NoPatientLeavesAddGridAndReportsDisabled() => TestHost.OnUi(() =>
        {
            using (TestHost host = new TestHost())
            {
                // setPatient(0) leaves no patient, so adding, the grid and the reports are all
                // disabled.
                host.List.setPatient(0);
                Assert.False(TestHost.Field<ToolStripButton>(host.List, "btnAdd").Enabled);
                Assert.False(host.Grid.Enabled);
                Assert.False(TestHost.Field<ToolStripDropDownButton>(host.List, "mnuReports").Enabled);
            }
        });

        [Fact]
        public void ReportsComeOutOfTheStylesheetWithTheImplants() => TestHost.OnUi(() =>
        {
            using (TestHost host = new TestHost())
            {
                string summary = null, detailed = null, one = null;
                // Each handler is registered before its click, keeps the report's HTML and closes
                // the report so the next one can open.
                TestHost.WhenShown<IDLHTMLReport>(r => { summary = r.Html; r.Close(); });
                TestHost.Field<ToolStripMenuItem>(host.List, "mnuBtnSummary").PerformClick();
                TestHost.WhenShown<IDLHTMLReport>(r => { detailed = r.Html; r.Close(); });
                TestHost.Field<ToolStripMenuItem>(host.List, "mnuBtnDetailed").PerformClick();
                // ChildRows[1] is the pacemaker, and mnuPrint reports only the current row.
                host.Grid.CurrentRow = host.Grid.MasterTemplate.ChildRows[1];
                TestHost.WhenShown<IDLHTMLReport>(r => { one = r.Html; r.Close(); });
                TestHost.Field<ToolStripMenuItem>(host.List, "mnuPrint").PerformClick();

                Assert.Contains("DOE,JANE", summary);
                // The summary lists implants newest first and leaves out device brands, which only
                // the detailed report includes.
                Assert.True(summary.IndexOf(Pacemaker) < summary.IndexOf(Hip) && summary.IndexOf(Hip) < summary.IndexOf(Dental), "newest first");
                Assert.DoesNotContain("ADVISA DR", summary);
                Assert.Contains("ADVISA DR", detailed);
                Assert.Contains("CORAIL STEM", detailed);
                Assert.Contains("ADVISA DR", one);
                Assert.DoesNotContain(Hip, one);
            }
        });

        [Fact]
        public void SetInactiveChangesTheStatusAtTheBrokerAndReloads() => TestHost.OnUi(() =>
        {
            using (TestHost host = new TestHost())
            {
                // ChildRows[0] is the hip. Marking it inactive as expired drops it from the active
                // list.
                host.Grid.CurrentRow = host.Grid.MasterTemplate.ChildRows[0];
                TestHost.Field<ToolStripMenuItem>(host.List, "mnuInactive_Expired").PerformClick();

                Assert.Equal(new[] { Pacemaker }, host.Shown);
                string stored = string.Join("", RpcServer.Call("BEHOIMP PTDEVLST", 1));
                // The status change is stored at the broker, along with its reason.
                Assert.Contains("<Status>Inactive</Status>", stored);
                Assert.Contains("^Expired^X^", stored);
            }
        });

        [Fact]
        public void DeviceConfirmationShowsTheDevicesFields() => TestHost.OnUi(() =>
        {
            NLMDeviceSummary device = new NLMDeviceSummary { Brand_Name = "ADVISA DR", Company_Name = "CARDIO DEVICES CORP", Lot_Batch_Number = "L42", SearchValue = "00643169001234" };
            using (DeviceConfirmation form = new DeviceConfirmation(device))
            {
                form.Show();
                var grid = TestHost.Field<Telerik.WinControls.UI.RadGridView>(form, "grdProperties");
                // Each grid row is turned into a "name=value" string.
                string[] rows = grid.Rows.Select(r => r.Cells[0].Value + "=" + r.Cells[1].Value).ToArray();
                Assert.Contains("Brand Name=ADVISA DR", rows);
                // The lot row is matched by its value alone.
                Assert.Contains(rows, r => r.EndsWith("=L42"));
                Assert.Contains("Search Value=00643169001234", rows);
            }
        });
    }
}
