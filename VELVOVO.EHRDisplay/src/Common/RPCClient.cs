/*
 * Wraps the health-record server's remote calls and turns their caret- and pipe-delimited text
 * replies into session, user, patient, exam and note descriptors. Each fetch method follows the
 * same pattern: start a stopwatch, call through Caller, pass the raw reply to
 * Caller.DisplayResponse, log the fetch time, then restart the stopwatch and log the parse time
 * through RpcLog. Exam and note parsers fill an EHREntityDescriptor in place, building a flat
 * image list plus series that group the same ImageDescriptor objects. Long user settings are split
 * into numbered blocks on save and joined again on read through the single-value parameter calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace VELVOVO.EHRDisplay.Common
{
    public class RPCClient
    {
        /// <summary>
        /// Raw text of the most recent reply; every call overwrites it, so it only reflects the
        /// last RPC made through this instance.
        /// </summary>
        public string Response { get; set; }
        /// <summary>
        /// Every server call, reply display and status message goes through this object, so the
        /// constructor must receive a working instance.
        /// </summary>
        public IRPCClient Caller { get; set; }

        public RPCClient(IRPCClient caller)
        {
            Caller = caller;
        }

        // 
        // New RPC Client Services
        // 

        // RPC: MAGGUSER2
        public SessionDescriptor GetSessionDescriptor()
        {
            // The stopwatch covers the call and the reply display for the "GET" entry, then is
            // restarted so the "PARSE" entry times only the parsing.
            Stopwatch Watch = new Stopwatch();
            Watch.Start();

            Response = Caller.CallRPCText("MAGGUSER2", null);
            if (string.IsNullOrEmpty(Response))
            {
                // An empty reply returns before any timing is logged, so callers must handle a
                // null session.
                return null;
            }
            Caller.DisplayResponse(Response);
            
            Watch.Stop();
            RpcLog("MAGGUSER2", "GET", Watch.ElapsedMilliseconds);
            Watch.Restart();

            SessionDescriptor Session = new SessionDescriptor();

            // Reply lines are split on Environment.NewLine; the second line is read but never
            // used.
            List<string> response = Response.Split(new string[] { Environment.NewLine }, StringSplitOptions.None).ToList();

            // Response 1
            string[] One = response[0].Split(new char[] { '|' });
            // The first line holds "code^text" in its first pipe field; for example "1^OK|..."
            // gives StatusCode "1" and StatusText "OK", and a reply without a caret leaves
            // StatusText null.
            if (One != null && One.Length > 0)
            {
                string[] statusParts = One[0].Split(new char[] { '^' });
                Session.StatusCode = statusParts[0];
                Session.StatusText = statusParts.Length > 1 ? statusParts[1] : null;
            }

            // Response 3
            if (response.Count > 2)
            {
                // Observed:   domain\user^password

                string[] Three = response[2].Split(new char[] { '^' });
                string credentials = Three.Length > 0 ? Three[0] : "";
                string[] credentialParts = credentials.Split(new char[] { '\\' });
                Session.ImageServerDomainName = credentialParts.Length > 0 ? credentialParts[0] : null;
                Session.ImageServerUsername = credentialParts.Length > 1 ? credentialParts[1] : null;
                Session.ImageServerPassword = Three.Length > 1 ? Three[1] : null;
            }

            Watch.Stop();
            RpcLog("MAGGUSER2", "PARSE", Watch.ElapsedMilliseconds);

            return Session;
        }

        // BEHOUSCX USERINFO
        public UserDescriptor GetUserDescriptor()
        {
            Stopwatch Watch = new Stopwatch();
            Watch.Start();

            // Same fetch-and-time pattern as the session call, with no parameters.
            Response = Caller.CallRPCText("BEHOUSCX USERINFO", null);
            if (string.IsNullOrEmpty(Response))
            {
                return null;
            }
            Caller.DisplayResponse(Response);

            Watch.Stop();
            RpcLog("BEHOUSCX USERINFO", "GET", Watch.ElapsedMilliseconds);
            Watch.Restart();

            List<string> aResponse = Response.Split(new string[] { Environment.NewLine }, StringSplitOptions.None).ToList();

            UserDescriptor User = null;
            // A user is only built when the first line has at least two caret fields, "DUZ^Name";
            // otherwise null is returned even though the reply was not empty.
            string[] UserParts = aResponse[0].Split(new char[] { '^' });
            if (UserParts.Length > 1)
            {
                User = new UserDescriptor();
                User.DUZ = UserParts[0];
                User.Name = UserParts[1];
            }

            Watch.Stop();
            RpcLog("BEHOUSCX USERINFO", "PARSE", Watch.ElapsedMilliseconds);

            return User;
        }

        // RPC: BEHOPTCX PTINFO
        public void FillPatientDetails(PatientDescriptor PatientDescriptor, object PatientHandle)
        {
            Stopwatch Watch = new Stopwatch();
            Watch.Start();

            // PatientHandle is passed as the RPC parameter as is; the descriptor argument is
            // filled in place and left untouched when the reply is empty.
            Response = Caller.CallRPCText("BEHOPTCX PTINFO", PatientHandle);
            if (string.IsNullOrEmpty(Response))
            {
                return;
            }
            Caller.DisplayResponse(Response);
            
            Watch.Stop();
            RpcLog("BEHOPTCX PTINFO", "GET", Watch.ElapsedMilliseconds);
            Watch.Restart();

            List<string> aResponse = Response.Split(new string[] { Environment.NewLine }, StringSplitOptions.None).ToList();
            if (aResponse.Count > 0)
            {
                string[] One = aResponse[0].Split(new char[] { '^' });
                if (One.Length > 0)
                {
                    // Fields 0, 1 and 2 give name, sex and date of birth, and field 10 gives the
                    // patient ID; any field beyond the end of the line is set to null.
                    PatientDescriptor.PatientName = One.Length > 0 ? One[0] : null;
                    PatientDescriptor.PatientSex = One.Length > 1 ? One[1] : null;
                    PatientDescriptor.PatientDOB = One.Length > 2 ? One[2] : null;
                    PatientDescriptor.PatientID = One.Length > 10 ? One[10] : null;
                }
            }

            Watch.Stop();
            RpcLog("BEHOPTCX PTINFO", "PARSE", Watch.ElapsedMilliseconds);
        }

        // RPC: MAGG CPRS RAD EXAM
        public void FillRadExamDetailsV1(EHREntityDescriptor ed)
        {
            Stopwatch Watch = new Stopwatch();
            Watch.Start();

            // Older exam listing: one header line, then one caret-delimited line per image, keyed
            // by the entity UID.
            Response = Caller.CallRPCText("MAGG CPRS RAD EXAM", ed.UID);
            if (string.IsNullOrEmpty(Response))
            {
                return;
            }
            Caller.DisplayResponse(Response);
            
            Watch.Stop();
            RpcLog("MAGG CPRS RAD EXAM", "GET", Watch.ElapsedMilliseconds);
            Watch.Restart();

            // The entity type is set before parsing, so it is changed even when the reply turns
            // out to list no images.
            ed.EntityType = EHREntityType.RadiologyReport;

            List<string> aResponse = Response.Split(new string[] { Environment.NewLine }, StringSplitOptions.None).ToList();
            if (aResponse.Count > 0)
            {
                string[] One = aResponse[0].Split(new char[] { '^' });
                if (One.Length > 0)
                {
                    // A first field of "0" in the header marks an exam with no images; the image
                    // lines are still parsed below if present.
                    if (One[0] == "0")
                    {
                        // No Images for this Entity
                        ed.Status = "No images for the selected exam";
                    }
                    else if (One.Length > 3)
                    {
                        // The exam title is the part after the first double space in header field
                        // 3, with the patient name removed by CleanDisplayName.
                        string[] OneOne = One[3].Split(new string[] { "  " }, StringSplitOptions.None);
                        ed.DisplayName = CleanDisplayName(OneOne.Length > 1 ? OneOne[1] : null, ed);
                        // Status joins header fields 0 and 1 with a space, for example "3 CT HEAD"
                        // from "3^CT HEAD^...".
                        ed.Status = String.Format("{0} {1}", One[0], One.Length > 1 ? One[1] : null);
                    }
                }
            }

            if (aResponse.Count > 1)
            {
                int n = 0;

                // Any earlier image list on the entity is replaced, not extended.
                ed.ImageCollection = new List<ImageDescriptor>();
                
                // Series are keyed by series number, or by a generated key for non-DICOM items, so
                // images sharing a key join one series.
                Dictionary<string, SeriesDescriptor> SeriesCollection = new Dictionary<string, SeriesDescriptor>();

                string[] TypicalExtensions = new string[] { ".dcm", ".tga", ".big" };

                for (int i = 1; i < aResponse.Count; i++)
                {
                    if (string.IsNullOrEmpty(aResponse[i]))
                    {
                        continue;
                    }

                    string[] Values = aResponse[i].Split(new char[] { '^' });
                    
                    ImageDescriptor Image = new ImageDescriptor();
                    Image.ImageFilePath = Values.Length > 2 ? Values[2] : null;

                    // For a .TGA image (any letter case) a .BIG file beside it on local disk is
                    // used instead when it exists; otherwise the .TGA path stays.
                    string ext = Path.GetExtension(Image.ImageFilePath);
                    if (!string.IsNullOrEmpty(ext) && string.Compare(ext, ".TGA", true) == 0)
                    {
                        string big = Path.ChangeExtension(Image.ImageFilePath, ".BIG");
                        if (File.Exists(big))
                        {
                            Image.ImageFilePath = big;
                        }
                    }

                    // The text path is always the image path with its extension changed to .txt;
                    // it is not checked for existence.
                    Image.TextFilePath = Path.ChangeExtension(Image.ImageFilePath, ".txt");
                    Image.AbstractFilePath = Values.Length > 3 ? Values[3] : null;

                    // Field 12 is the series number and field 13 the image number; a non-numeric
                    // image number leaves ImageNumber at its default.
                    Image.SeriesNumber = Values.Length > 12 ? Values[12] : null;
                    if (Values.Length > 13)
                    {
                        n = 0;
                        if (int.TryParse(Values[13], out n))
                        {
                            Image.ImageNumber = n;
                        }
                    }

                    string seriesKey = Image.SeriesNumber;
                    // Field 7 holds the modality; it is empty when the line is short, so the ECG
                    // check below then fails.
                    string modality = Values.Length > 7 ? Values[7] : string.Empty;

                    // Special case logic 1: Check against typical file extensions
                    bool isGeneralDicom = TypicalExtensions.Any(x => Image.ImageFilePath.ToLower().EndsWith(x));

                    // Special case logic 2: EKG modality is typically stored as pixel data as an ECG SOP Class UID
                    if (isGeneralDicom && modality.Contains("ECG"))
                    {
                        // An ECG item is treated as a non-DICOM document even with a DICOM-like
                        // extension, and gets the magpdf.bmp thumbnail unless it has a real .abs
                        // abstract.
                        isGeneralDicom = false;
                        // Abstract is not always present
                        if (string.IsNullOrEmpty(Image.AbstractFilePath) || !Image.AbstractFilePath.ToLower().EndsWith(".abs"))
                        {
                            Image.AbstractFilePath = "magpdf.bmp";
                        }
                    }

                    // "Note_" plus the current series count is always a new key, because each
                    // added series raises the count; so every non-DICOM image gets a series of its
                    // own, for example Note_2 then Note_3.
                    if (!isGeneralDicom)
                    {
                        // Insert a higher order number
                        seriesKey = String.Format("Note_{0}", SeriesCollection.Count);
                    }
                    else if (string.IsNullOrEmpty(seriesKey))
                    {
                        // Prevent nulls
                        seriesKey = "Rad_0";
                    }

                    // The first image with a key creates the series and sets its type and
                    // modality; later images with that key are only appended.
                    if (!SeriesCollection.ContainsKey(seriesKey))
                    {
                        // Add a new series
                        SeriesDescriptor series = new SeriesDescriptor()
                        {
                            ImageCollection = new List<ImageDescriptor> { Image },
                            EntityType = isGeneralDicom ? EHREntityType.RadiologyReport : EHREntityType.ObjectReport,
                            Modality = modality,
                        };

                        // These details are associated with the image
                        series.SeriesDescription = String.Format("S: {0}", Image.SeriesNumber);
                        // Caption and description both read "S: " plus the series number, so an
                        // image with no series number gives "S: ".
                        series.Caption = String.Format("S: {0}", Image.SeriesNumber);

                        SeriesCollection.Add(seriesKey, series);
                    }
                    else
                    {
                        // Extend the list
                        SeriesCollection[seriesKey].ImageCollection.Add(Image);
                    }

                    // Add all images to the exams collection
                    ed.ImageCollection.Add(Image);
                }

                // Series are listed in the order the dictionary yields them, with no sorting by
                // number or Id; no series list is set when no image lines were read.
                if (SeriesCollection.Count > 0)
                {
                    // Add series descriptors in sort order
                    ed.SeriesCollection = new List<SeriesDescriptor>(
                        SeriesCollection.Values.ToList()
                        /* No sorting for new VistA Routines */
                    );
                }
            }

            Watch.Stop();
            RpcLog("MAGG CPRS RAD EXAM", "PARSE", Watch.ElapsedMilliseconds);
        }

        // Extract Key/Value pairs from an input string
        private Dictionary<string, string> GetParts(string input)
        {
            // Splits the input into comma-separated items, where a quoted run may contain commas,
            // then splits each item on "|" into key and value, and replaces quotes with spaces and
            // trims both. For example "\"SERIES_NUMBER|3\",SERIES_MODALITY|CT" gives
            // SERIES_NUMBER=3 and SERIES_MODALITY=CT. Fields after the second pipe piece are
            // dropped.
            return Regex.Matches(input, @"[\""].+?[\""]|[^,]+")
                .Cast<Match>()
                .Select(m => m.Value)
                .ToList()
                .Select(item => item.Split('|'))
                .ToDictionary(s => s[0].Replace('"', ' ').Trim(), s => s[1].Replace('"', ' ').Trim()); ;
        }

        // RPC: MAGN CPRS IMAGE LIST
        public void FillRadExamDetailsV2(EHREntityDescriptor ed)
        {
            Stopwatch Watch = new Stopwatch();
            Watch.Start();

            // The list RPC takes two string-array parameters: the entity UID with "~2" appended,
            // and "0".
            object[] Parameters = new object[] {
                new string[] { String.Format("{0}~2", ed.UID) },
                new string[] { "0" }
            };
            Response = Caller.CallRPCList("MAGN CPRS IMAGE LIST", Parameters);

            if (string.IsNullOrEmpty(Response))
            {
                return;
            }
            Caller.DisplayResponse(Response);

            Watch.Stop();
            RpcLog("MAGN CPRS IMAGE LIST", "GET", Watch.ElapsedMilliseconds);
            Watch.Restart();

            ed.EntityType = EHREntityType.RadiologyReport;

            // The reply is nested by markers: studies split on NEXT_STUDY, series on NEXT_SERIES,
            // images on NEXT_IMAGE. At every level the first piece is a header and commas left
            // around the markers are trimmed.
            string[] responseParts = Response.Split(new string[] { "NEXT_STUDY" }, StringSplitOptions.None);
            List<string> studies = responseParts.Select(p => p.Trim(',')).ToList();
            if (studies == null || studies.Count() == 0)
            {
                ed.Status = "No images for the selected exam";
                return;
            }

            // Discard the Response Header
            studies.RemoveAt(0);

            // A reply without any NEXT_STUDY marker leaves nothing after the header is removed and
            // is reported as having no images.
            if (studies.Count() == 0)
            {
                ed.Status = "No images for the selected exam";
                return;
            }

            // Any earlier image list on the entity is replaced.
            ed.ImageCollection = new List<ImageDescriptor>();

            Dictionary<string, SeriesDescriptor> SeriesCollection = new Dictionary<string, SeriesDescriptor>();

            string[] TypicalExtensions = new string[] { ".dcm", ".tga", ".big" };
            string[] TypicalPDF = new string[] { "1.2.840.10008.5.1.4.1.1.104.1" };

            foreach (string study in studies)
            {
                string[] parts = study.Split(new string[] { "NEXT_SERIES" }, StringSplitOptions.None);
                List<string> seriesList = parts.Select(p => p.Trim(',')).ToList();
                if (seriesList == null || seriesList.Count() == 0)
                {
                    continue;
                }

                // Save off the study_info block just once
                if (String.IsNullOrEmpty(ed.DisplayName))
                { 
                    // STUDY_INFO from the first series piece is a caret list whose field 6 becomes
                    // the display name; it is read only while DisplayName is empty, so the first
                    // study that supplies it wins.
                    string studyInfo = string.Empty;
                    var studyParts = GetParts(seriesList[0]);
                    studyParts.TryGetValue("STUDY_INFO", out studyInfo);
                    parts = (studyInfo ?? string.Empty).Split(new char[] { '^' });
                    if (parts.Length > 7)
                    {
                        ed.DisplayName = parts[6];
                    }
                }

                // Discard the Series List Header
                seriesList.RemoveAt(0);

                if (seriesList.Count() == 0)
                {
                    continue;
                }

                foreach (string seriesPiece in seriesList)
                {
                    // Each series piece holds a header with SERIES_ key/value pairs, followed by
                    // the image pieces.
                    string[] seriesParts = seriesPiece.Split(new string[] { "NEXT_IMAGE" }, StringSplitOptions.None);
                    List<string> imageList = seriesParts.Select(p => p.Trim(',')).ToList();
                    if (imageList == null || imageList.Count() == 0)
                    {
                        continue;
                    }

                    // Save off the series info block
                    var dict = GetParts(imageList[0]);

                    // Discard the Image List Header
                    imageList.RemoveAt(0);

                    if (imageList.Count() == 0)
                    {
                        continue;
                    }

                    string modality = String.Empty;
                    string seriesNumber = String.Empty;
                    string seriesDescription = String.Empty;

                    // Keys missing from the series header leave these values null, so images take
                    // a null series number and the series falls under "Rad_0" or a Note key.
                    dict.TryGetValue("SERIES_MODALITY", out modality);
                    dict.TryGetValue("SERIES_NUMBER", out seriesNumber);
                    dict.TryGetValue("SERIES_DESCRIPTION", out seriesDescription);

                    foreach (var img in imageList)
                    {
                        // Each image piece gives IMAGE_INFO, a caret list laid out like the older
                        // exam lines, and the SOP class UID, which is used to spot documents;
                        // pieces without IMAGE_INFO are skipped.
                        var dct = GetParts(img);

                        string imageInfo = String.Empty;
                        string imageTag = String.Empty;
                        dct.TryGetValue("IMAGE_INFO", out imageInfo);
                        dct.TryGetValue("IMAGE_SOP_CLASS_UID", out imageTag);

                        if (!string.IsNullOrEmpty(imageInfo))
                        {
                            string[] values = imageInfo.Split(new char[] { '^' });

                            ImageDescriptor image = new ImageDescriptor();
                            image.ImageFilePath = values.Length > 2 ? values[2] : null;

                            string ext = Path.GetExtension(image.ImageFilePath);
                            if (!string.IsNullOrEmpty(ext) && string.Compare(ext, ".TGA", true) == 0)
                            {
                                string big = Path.ChangeExtension(image.ImageFilePath, ".BIG");
                                if (File.Exists(big))
                                {
                                    image.ImageFilePath = big;
                                }
                            }

                            image.TextFilePath = Path.ChangeExtension(image.ImageFilePath, ".txt");
                            image.AbstractFilePath = values.Length > 3 ? values[3] : null;

                            // The series number comes from the series header, not from the image
                            // line, unlike the older parser.
                            image.SeriesNumber = seriesNumber;

                            // Special case logic 1: Check against typical file extensions
                            bool isGeneralDicom = TypicalExtensions.Any(x => image.ImageFilePath.ToLower().EndsWith(x));

                            // Special case logic 2: Encapsulated PDF is stored under its own SOP Class UID
                            if (isGeneralDicom && TypicalPDF.Contains(imageTag))
                            {
                                // A DICOM-extension file whose SOP class UID is listed in
                                // TypicalPDF is treated as a document, with magpdf.bmp as its
                                // thumbnail unless a .abs abstract exists.
                                isGeneralDicom = false;
                                // Abstract is not always present
                                if (string.IsNullOrEmpty(image.AbstractFilePath) || !image.AbstractFilePath.ToLower().EndsWith(".abs"))
                                {
                                    image.AbstractFilePath = "magpdf.bmp";
                                }
                            }

                            // Keys follow the same rules as the older parser: a new Note_ key per
                            // document, "Rad_0" for DICOM images with no series number, otherwise
                            // the series number.
                            string seriesKey = string.Empty;
                            if (!isGeneralDicom)
                            {
                                // Insert a higher order number
                                seriesKey = String.Format("Note_{0}", SeriesCollection.Count);
                            }
                            else if (string.IsNullOrEmpty(seriesNumber))
                            {
                                // Prevent nulls
                                seriesKey = "Rad_0";
                            }
                            else
                            {
                                seriesKey = seriesNumber;
                            }

                            if (!SeriesCollection.ContainsKey(seriesKey))
                            {
                                // A document series with no header description borrows field 4 of
                                // the image line as its description.
                                bool textExtracted = false;
                                if (!isGeneralDicom && string.IsNullOrEmpty(seriesDescription) && values.Length > 5)
                                {
                                    seriesDescription = values[4];
                                    textExtracted = true;
                                }

                                // Add a new series
                                SeriesDescriptor series = new SeriesDescriptor()
                                {
                                    ImageCollection = new List<ImageDescriptor> { image },
                                    EntityType = isGeneralDicom ? EHREntityType.RadiologyReport : EHREntityType.ObjectReport,
                                    Modality = modality,
                                };

                                // These details are associated with the image
                                series.SeriesDescription = seriesDescription;
                                // Caption combines number and description, for example "S: 4;
                                // AXIAL"; with no number it starts "S: ; ".
                                series.Caption = String.Format("S: {0}; {1}", image.SeriesNumber, seriesDescription);

                                SeriesCollection.Add(seriesKey, series);

                                // We have extracted the description without causing problems
                                if (textExtracted)
                                {
                                    // A borrowed description is cleared after use, so the next
                                    // document in the same series piece reads its own field 4
                                    // rather than reusing this one.
                                    seriesDescription = string.Empty;
                                }
                            }
                            else
                            {
                                // Extend the list
                                SeriesCollection[seriesKey].ImageCollection.Add(image);
                            }

                            // Add all images to the exams collection
                            ed.ImageCollection.Add(image);
                        }
                    }
                }
            }

            // Convert study descriptor lookup to a list
            if (SeriesCollection.Count > 0)
            {
                // Add series descriptors in sort order
                ed.SeriesCollection = new List<SeriesDescriptor>(
                    SeriesCollection.Values.ToList().OrderBy(x => x.Id)
                );

                // Series were sorted by Id above, which follows creation order because each
                // SeriesDescriptor takes the next counter value. The status counts every image in
                // the exam, and stays unset when no image produced a series.
                ed.Status = String.Format("{0} Images for the selected Radiology Exam", ed.ImageCollection.Count);
            }

            Watch.Stop();
            RpcLog("MAGN CPRS IMAGE LIST", "PARSE", Watch.ElapsedMilliseconds);
        }

        // RPC: MAG3 CPRS TIU NOTE
        public void FillNoteDetails(EHREntityDescriptor ed)
        {
            Stopwatch Watch = new Stopwatch();
            Watch.Start();

            // Note attachments come as one header line and then one caret line per attachment,
            // keyed by the entity UID.
            Response = Caller.CallRPCText("MAG3 CPRS TIU NOTE", ed.UID);
            if (string.IsNullOrEmpty(Response))
            {
                return;
            }
            Caller.DisplayResponse(Response);

            Watch.Stop();
            RpcLog("MAG3 CPRS TIU NOTE", "GET", Watch.ElapsedMilliseconds);
            Watch.Restart();

            ed.EntityType = EHREntityType.TIUNote;

            List<string> aResponse = Response.Split(new string[] { Environment.NewLine }, StringSplitOptions.None).ToList();

            if (aResponse.Count > 0)
            {
                // Header field 1 is the status and field 3 the title, with the patient name
                // removed from the title.
                string[] One = aResponse[0].Split(new char[] { '^' });
                ed.Status = One.Length > 1 ? One[1] : null;
                ed.DisplayName = CleanDisplayName(One.Length > 3 ? One[3] : null, ed);
            }

            if (aResponse.Count > 1)
            {
                // Each attachment gets its own series, so series and images are built in lockstep
                // and any earlier lists are replaced.
                ed.ImageCollection = new List<ImageDescriptor>();
                ed.SeriesCollection = new List<SeriesDescriptor>();

                for (int i = 1; i < aResponse.Count; i++)
                {
                    if (string.IsNullOrEmpty(aResponse[i]))
                    {
                        continue;
                    }

                    string[] Values = aResponse[i].Split(new char[] { '^' });

                    ImageDescriptor Image = new ImageDescriptor();
                    // Notes set no text path, and take field 4 as title, field 34 as message and
                    // field 33 to mark the item restricted when it equals "22".
                    Image.ImageFilePath = Values.Length > 2 ? Values[2] : null;
                    Image.TextFilePath = null;
                    Image.AbstractFilePath = Values.Length > 3 ? Values[3] : null;
                    Image.Title = Values.Length > 4 ? Values[4] : null;
                    Image.Message = Values.Length > 34 ? Values[34] : null;
                    Image.Restricted = Values.Length > 33 ? Values[33] == "22" : false;

                    // When the abstract is not a .abs file, a stock thumbnail is chosen from the
                    // file type: magpdf.bmp for .pdf or .dcm, maghtml.bmp for .xml; other types
                    // keep the server's abstract path.
                    if (!Image.AbstractFilePath.ToLower().EndsWith(".abs"))
                    {
                        if (!Image.AbstractFilePath.Contains("magpdf.bmp"))
                        {
                            if (Image.ImageFilePath.ToLower().EndsWith(".pdf") || Image.ImageFilePath.ToLower().EndsWith(".dcm"))
                            {
                                Image.AbstractFilePath = "magpdf.bmp";
                            }
                        }

                        if (!Image.AbstractFilePath.Contains("maghtml.bmp"))
                        {
                            if (Image.ImageFilePath.ToLower().EndsWith(".xml"))
                            {
                                Image.AbstractFilePath = "maghtml.bmp";
                            }
                        }
                    }

                    // Create a Calssic display node
                    SeriesDescriptor s = new SeriesDescriptor()
                    {
                        ImageCollection = new List<ImageDescriptor> { Image },
                        EntityType = EHREntityType.TIUNote,
                        SeriesDescription = Image.Title
                    };

                    // The one-image series uses the title as its description and has no caption or
                    // modality.
                    ed.SeriesCollection.Add(s);
                    ed.ImageCollection.Add(Image);
                }
            }

            Watch.Stop();
            RpcLog("MAG3 CPRS TIU NOTE", "PARSE", Watch.ElapsedMilliseconds);
        }

        /// <summary>
        /// Needs the entity's PatientDescriptor with a non-empty PatientName, because
        /// string.Replace throws on a null or empty old value. Every occurrence is removed and the
        /// rest trimmed; for example, with patient "TEST,PATIENT", "TEST,PATIENT  CT HEAD" becomes
        /// "CT HEAD".
        /// </summary>
        private string CleanDisplayName(string text, EHREntityDescriptor Entity)
        {
            if (text == null)
            {
                return null;
            }

            return text.Replace(Entity.PatientDescriptor.PatientName, "").Trim();
        }
        
        
        // 
        // User Parameter Storage
        // 

        // RPC: CALRENOR PARAMETER
        const int BlockSize = 230;
        /// <summary>
        /// Cuts text into 230-character pieces, with a shorter last piece when needed; a
        /// 500-character value gives pieces of 230, 230 and 40, and an empty string gives no
        /// pieces.
        /// </summary>
        private IEnumerable<string> CreateBlocks(string text)
        {
            List<string> list = new List<string>();
            int length = text.Length;
            int size = BlockSize;
            for (int i = 0; i < length; i += size)
            {
                // Only the final piece can be shorter, so shrinking size here never affects an
                // earlier piece.
                if (i + size > length)
                {
                    size = length - i;
                }
                list.Add(text.Substring(i, size));
            }
            return list;
        }

        // Save Large Values
        public void SaveLargeValue(string instance, string value)
        {
            try
            {
                IEnumerable<string> blocks = CreateBlocks(value);
                
                // The block count is stored under "<instance>_Count" before the blocks, and the
                // blocks under "<instance>_0", "<instance>_1" and so on. Blocks left over from a
                // longer earlier value stay stored but are never read, since reading stops at the
                // count. A failure stops the save part-way, is written to the console and reaches
                // the caller.
                SaveValue(String.Format("{0}_Count", instance), blocks.Count().ToString());

                int n = 0;
                foreach (string block in blocks)
                {
                    SaveValue(String.Format("{0}_{1}", instance, n++), block);
                }
            }
            catch (Exception x)
            {
                Console.WriteLine(x.Message);
                throw;
            }
        }

        // Read Large Values
        public string ReadLargeValue(string instance)
        {
            // A missing, non-numeric, zero or negative count gives null rather than an empty
            // string.
            string count = ReadValue(String.Format("{0}_Count", instance));
            if (string.IsNullOrEmpty(count))
            {
                return null;
            }

            int n = 0;
            if (!int.TryParse(count, out n))
            {
                return null;
            }

            if (n <= 0)
            {
                return null;
            }

            string value = "";

            // Blocks are joined in index order; a missing block adds an empty string, so the
            // result is shorter than the saved value and no error is raised.
            for (int i = 0; i < n; i++)
            {
                value += ReadValue(String.Format("{0}_{1}", instance, i));
            }

            return value;
        }

        // Save Values
        public void SaveValue(string instance, string value)
        {
            try
            {
                // Stores one value as a user-level "CALRENOR PARAMETER" entry named by instance;
                // failures are written to the console and passed on to the caller.
                Response = Caller.CallRPCText(
                    "CIAVMRPC SETPAR",
                    new object[] { 
                        "CALRENOR PARAMETER", 
                        value, 
                        "USR", 
                        instance 
                    });
            }
            catch (Exception x)
            {
                Console.WriteLine(x.Message);
                throw;
            }
        }

        // Read Values
        public string ReadValue(string instance)
        {
            // Reads the same user-level entry; as with SaveValue, exceptions from the call reach
            // the caller.
            Response = Caller.CallRPCText(
                "CIAVMRPC GETPAR", 
                new object[] { 
                    "CALRENOR PARAMETER", 
                    "USR", 
                    instance 
                });
            // One trailing CRLF is removed so a value read back matches what was saved and blocks
            // join without line breaks.
            if (Response.EndsWith("\r\n"))
            {
                Response = Response.Substring(0, Response.Length - 2);
            }
            return Response;
        }

        // RPC: MAGGUSERKEYS
        public List<string> GetUserSecurityKeys()
        {
            // Unlike the other fetches, this call is not timed or logged.
            Response = Caller.CallRPCText("MAGGUSERKEYS", null);
            if (string.IsNullOrEmpty(Response))
            {
                return null;
            }
            Caller.DisplayResponse(Response);
            // Each reply line is one key; empty lines, including one after a trailing newline,
            // stay in the list.
            List<string> aResponse = Response.Split(new string[] { Environment.NewLine }, StringSplitOptions.None).ToList();
            if (aResponse.Count > 0)
            {
                return aResponse;
            }

            return null;
        }

        /// <summary>
        /// Builds a four-line trace of RPC name, stage ("GET" or "PARSE") and elapsed milliseconds,
        /// and sends it to the caller with the "TRACE" category.
        /// </summary>
        void RpcLog(string rpc, string action, long timeTaken)
        {
            string text = string.Empty;

            text = "RPC Log\n";
            text += String.Format("RPC: {0}\n", rpc);
            text += String.Format("Action: {0}\n", action);
            text += String.Format("Time Taken: {0} ms\n", timeTaken);

            Caller.DisplayStatus(text, "TRACE");

        }
    }
}
