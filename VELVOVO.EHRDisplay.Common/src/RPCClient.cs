/*
 * Wraps an IRPCClient to issue named remote procedure calls and parses their caret-, pipe- and
 * line-delimited text replies into session, user, patient and exam descriptors. Each call
 * overwrites the shared Response property, echoes the reply through the caller and logs two
 * timings, one for the fetch and one for the parse. The exam and note methods turn reply lines
 * into ImageDescriptor objects and group them into SeriesDescriptor objects keyed by series
 * number, giving each non-image document a series of its own. CleanDisplayName reads the patient
 * name from the entity, so patient details must be filled before exam or note details. Per-user
 * settings are stored as server parameters, and long strings are split into numbered blocks plus a
 * count.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace VELVOVO.EHRDisplay.Common
{
    /// <summary>
    /// Client used to communicate with VistA via RPCs
    /// </summary>
    public class RPCClient
    {
        /// <summary>
        /// Last value returned by VistA
        /// </summary>
        public string Response { get; set; }
        /// <summary>
        /// Reference to the RpcClient
        /// </summary>
        public IRPCClient Caller { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="caller"></param>
        public RPCClient(IRPCClient caller)
        {
            Caller = caller;
        }

        /// <summary>
        /// Gets the descriptor containing information about your image server and username in VistA
        /// </summary>
        /// <returns></returns>
        public SessionDescriptor GetSessionDescriptor()
        {
            // The GET timing covers the remote call and the echo through DisplayResponse; Restart
            // then zeroes the watch so the PARSE timing covers parsing alone.
            Stopwatch sw = new Stopwatch();
            sw.Start();

            Response = Caller.CallRPCText("MAGGUSER2", null);
            // A null or empty reply returns null before anything is echoed or logged.
            if (string.IsNullOrEmpty(Response)) return null;

            Caller.DisplayResponse(Response);
            sw.Stop();
            RpcLog("MAGGUSER2", "GET", sw.ElapsedMilliseconds);
            sw.Restart();

            SessionDescriptor session = new SessionDescriptor();
            // Splitting on CRLF with StringSplitOptions.None keeps empty lines, so line positions
            // stay fixed; the second line is never read.
            string[] lineSeparators = new string[] { "\r\n" };
            List<string> lines = Response.Split(lineSeparators, StringSplitOptions.None).ToList();

            // Only the first pipe field of the first line is used, read as code^text; a missing
            // text part leaves StatusText null.
            string[] header = lines[0].Split('|');
            if (header.Length > 0)
            {
                string[] status = header[0].Split('^');
                session.StatusCode = status[0];
                session.StatusText = status.Length > 1 ? status[1] : null;
            }

            if (lines.Count > 2)
            {
                string[] body = lines[2].Split('^');
                string[] domain = (body.Length > 0 ? body[0] : "").Split('\\');
                session.ImageServerDomainName = domain.Length > 0 ? domain[0] : null;
                session.ImageServerUsername = domain.Length > 1 ? domain[1] : null;
                session.ImageServerPassword = body.Length > 1 ? body[1] : null;
            }
            sw.Stop();
            RpcLog("MAGGUSER2", "PARSE", sw.ElapsedMilliseconds);

            return session;
        }

        public UserDescriptor GetUserDescriptor()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            Response = Caller.CallRPCText("BEHOUSCX USERINFO", null);

            if (string.IsNullOrEmpty(Response)) return null;

            Caller.DisplayResponse(Response);
            sw.Stop();
            RpcLog("BEHOUSCX USERINFO", "GET", sw.ElapsedMilliseconds);
            sw.Restart();


            string[] lineSeparators = new string[] { "\r\n" };
            List<string> lines = Response.Split(lineSeparators, StringSplitOptions.None).ToList();
            // Stays null unless the first line has at least two caret fields, so a one-field reply
            // returns null rather than a half-filled user.
            UserDescriptor acquiredUser = null; 
            string[] parts = lines[0].Split('^');
            if (parts.Length > 1)
            {

                acquiredUser = new UserDescriptor(); 
                // Field 0 goes to DUZ and field 1 to Name; any later fields are ignored.
                acquiredUser.DUZ = parts[0];
                acquiredUser.Name = parts[1];


            }
            sw.Stop();
            RpcLog("BEHOUSCX USERINFO", "PARSE", sw.ElapsedMilliseconds);

            return acquiredUser; 
        }

        /// <summary>
        /// Fills in the descriptors supplied with patient details
        /// </summary>
        /// <param name="PatientDescriptor">PatientDescriptor instance to fill details for</param>
        /// <param name="PatientHandle">DFN of the patient</param>
        public void FillPatientDetails(PatientDescriptor PatientDescriptor, object PatientHandle)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            // The handle is passed to the call unchanged; a null or empty reply leaves the
            // descriptor untouched.
            Response = Caller.CallRPCText("BEHOPTCX PTINFO", PatientHandle);

            if (string.IsNullOrEmpty(Response)) return;

            Caller.DisplayResponse(Response);
            sw.Stop();
            RpcLog("BEHOPTCX PTINFO", "GET", sw.ElapsedMilliseconds);
            sw.Restart();

            string[] lineSeparators = new string[] { "\r\n" };
            List<string> lines = Response.Split(lineSeparators, StringSplitOptions.None).ToList();

            if (lines.Count > 0)
            {
                // Only the first line is read, by caret position: 0 name, 1 sex, 2 date of birth,
                // 10 ID; a line with fewer than eleven fields leaves PatientID null.
                string[] parts = lines[0].Split('^');
                if (parts.Length > 0)
                {
                    PatientDescriptor.PatientName = (parts.Length > 0 ? parts[0] : null);
                    PatientDescriptor.PatientSex = (parts.Length > 1 ? parts[1] : null);
                    PatientDescriptor.PatientDOB = (parts.Length > 2 ? parts[2] : null);
                    PatientDescriptor.PatientID = (parts.Length > 10 ? parts[10] : null);
                }
            }
            sw.Stop();
            RpcLog("BEHOPTCX PTINFO", "PARSE", sw.ElapsedMilliseconds);
        }

        /// <summary>
        /// Fills in the descriptors supplied with radiology exam details
        /// </summary>
        /// <param name="ed">EHREntityDescriptor instance to fill details for</param>
        public void FillRadExamDetailsV1(EHREntityDescriptor ed)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            Response = Caller.CallRPCText("MAGG CPRS RAD EXAM", ed.UID);

            if (string.IsNullOrEmpty(Response)) return;

            Caller.DisplayResponse(Response);
            sw.Stop();
            RpcLog("MAGG CPRS RAD EXAM", "GET", sw.ElapsedMilliseconds);
            sw.Restart();

            // The entity type is set only once a non-empty reply has arrived.
            ed.EntityType = EHREntityType.RadiologyReport;
            string[] lineSeparators = new string[] { "\r\n" };
            List<string> lines = Response.Split(lineSeparators, StringSplitOptions.None).ToList();

            if (lines.Count > 0)
            {
                string[] header = lines[0].Split('^');
                if (header.Length > 0)
                {
                    // A first header field of "0" means the exam has no images; the display name
                    // is then left as it was.
                    if (header[0] == "0")
                    {
                        ed.Status = "No images for the selected exam";
                    }
                    else if (header.Length > 3)
                    {
                        // The fourth header field is split on a double space and its second piece,
                        // with the patient name removed, becomes the display name; for example
                        // "NAME  CT HEAD" gives "CT HEAD". Status joins the first two fields with
                        // a space.
                        string[] statusInfo = header[3].Split(new string[] { "  " }, StringSplitOptions.None);
                        ed.DisplayName = CleanDisplayName(statusInfo.Length > 1 ? statusInfo[1] : null, ed);
                        ed.Status = string.Format("{0} {1}", header[0], (header.Length > 1 ? header[1] : null));
                    }
                }
            }

            if (lines.Count > 1)
            {
                // This int is reused as the parse target for the image number and is reset on
                // every line that has a fourteenth field.
                int imageNumber = 0;
                ed.ImageCollection = new List<ImageDescriptor>();
                Dictionary<string, SeriesDescriptor> seriesCollection = new Dictionary<string, SeriesDescriptor>();
                for (int i = 1; i < lines.Count; ++i)
                {
                    // Blank lines, such as the one left by a trailing CRLF, are skipped, so they
                    // create no image.
                    if (string.IsNullOrEmpty(lines[i])) continue;

                    string[] values = lines[i].Split('^');

                    var image = new ImageDescriptor();
                    // Caret fields used per line: 2 image path, 3 abstract path, 7 modality, 12
                    // series number, 13 image number.
                    image.ImageFilePath = values.Length > 2 ? values[2] : null;
                    string[] extensions = new string[] { ".dcm", ".tga", ".big" };
                    string extension = Path.GetExtension(image.ImageFilePath);
                    // The extension test ignores case; a .TGA path is swapped for the sibling .BIG
                    // file only when that file exists on disk.
                    if (!string.IsNullOrEmpty(extension) && string.Compare(extension, ".TGA", true) == 0)
                    {
                        string bigfilepath = Path.ChangeExtension(image.ImageFilePath, ".BIG");
                        if (File.Exists(bigfilepath))
                        {
                            image.ImageFilePath = bigfilepath;
                        }
                    }
                    // The text path is derived from the final image path, so it follows the .BIG
                    // swap.
                    image.TextFilePath = Path.ChangeExtension(image.ImageFilePath, ".txt");
                    image.AbstractFilePath = values.Length > 3 ? values[3] : null;
                    image.SeriesNumber = values.Length > 12 ? values[12] : null;
                    if (values.Length > 13)
                    {
                        imageNumber = 0;
                        if (int.TryParse(values[13], out imageNumber)) image.ImageNumber = imageNumber;
                    }

                    string key = image.SeriesNumber;
                    string modality = values.Length > 7 ? values[7] : string.Empty;
                    // An image counts as radiology when its lowercased path ends in .dcm, .tga or
                    // .big.
                    bool isRadiology = extensions.Any(x => image.ImageFilePath.ToLower().EndsWith(x));
                    // A radiology file whose modality contains "ECG" is grouped as a document, and
                    // gets the magpdf.bmp abstract unless it already has an .abs abstract.
                    if (isRadiology && modality.Contains("ECG"))
                    {
                        isRadiology = false;
                        if (string.IsNullOrEmpty(image.AbstractFilePath) || !image.AbstractFilePath.ToLower().EndsWith(".abs")) image.AbstractFilePath = "magpdf.bmp";
                    }
                    // Non-radiology keys use the current series count, which only grows, so every
                    // document image starts its own series; for example with two series already
                    // present the key is "Note_2". Radiology images with no series number share
                    // "Rad_0".
                    if (!isRadiology) key = string.Format("Note_{0}", seriesCollection.Count);
                    else if (string.IsNullOrEmpty(key)) key = "Rad_0";

                    if (!seriesCollection.ContainsKey(key))
                    {
                        // The first image for a key creates the series; later images with the same
                        // key are appended to it.
                        SeriesDescriptor s = new SeriesDescriptor
                        {
                            ImageCollection = new List<ImageDescriptor> { image },
                            EntityType = isRadiology ? EHREntityType.RadiologyReport : EHREntityType.TIUNote,
                            Modality = modality,
                            SeriesDescription = string.Format("S: {0}", image.SeriesNumber),
                            Caption = string.Format("S: {0}", image.SeriesNumber),
                        };
                        seriesCollection.Add(key, s);
                    }
                    else
                    {
                        seriesCollection[key].ImageCollection.Add(image);
                    }
                    ed.ImageCollection.Add(image);
                }
                // The series list is replaced only when at least one series was built, otherwise
                // the entity keeps its earlier value.
                if (seriesCollection.Count > 0) ed.SeriesCollection = new List<SeriesDescriptor>(seriesCollection.Values.ToList());
            }
            sw.Stop();
            RpcLog("MAGG CPRS RAD EXAM", "PARSE", sw.ElapsedMilliseconds);
        }

        /// <summary>
        /// Splits a comma-separated run of key|value tokens into a dictionary, keeping quoted
        /// tokens whole and turning quotes into spaces before trimming; for example
        /// "SERIES_NUMBER|3","SERIES_MODALITY|CT" gives SERIES_NUMBER to 3 and SERIES_MODALITY to
        /// CT.
        /// </summary>
        Dictionary<string, string> GetParts(string input)
        {
            return Regex.Matches(input, @"[\""].+?[\""]|[^,]+")
              .Cast<Match>()
              .Select(m => m.Value)
              .ToList()
              .Select(item => item.Split('|'))
              .ToDictionary(s => s[0].Replace('"', ' ').Trim(), s => s[1].Replace('"', ' ').Trim());
        }

        /// <summary>
        /// Fills in the descriptors supplied with radiology exam details taking into account accessible facilities, multiframe and scanned docs
        /// </summary>
        /// <param name="ed">EHREntityDescriptor instance to fill details for</param>
        public void FillRadExamDetailsV2(EHREntityDescriptor ed)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            // Two list parameters are sent: one holding the UID followed by "~2", and one holding
            // "0".
            Response = Caller.CallRPCList("MAGN CPRS IMAGE LIST", new object[] { new string[] { string.Format("{0}~2", ed.UID) },
                                                                                 new string[] { "0" } });
            if (string.IsNullOrEmpty(Response)) return;

            Caller.DisplayResponse(Response);
            sw.Stop();
            RpcLog("MAGN CPRS IMAGE LIST", "GET", sw.ElapsedMilliseconds);
            sw.Restart();

            ed.EntityType = EHREntityType.RadiologyReport;

            // The reply nests three levels split on NEXT_STUDY, NEXT_SERIES and NEXT_IMAGE
            // markers; every piece is trimmed of commas, and the first piece at each level is read
            // as a header, not as data.
            List<string> studies = Response.Split(new string[] { "NEXT_STUDY" }, StringSplitOptions.None).Select(p => p.Trim(new char[] { ',' })).ToList();
            if (studies == null || studies.Count() == 0)
            {
                ed.Status = "No images for the selected exam";
                return;
            }
            // Removing the header first means a reply with no NEXT_STUDY marker ends here with the
            // no-images status.
            studies.RemoveAt(0); //1st part assumed to be a "header";
            if (studies.Count() == 0)
            {
                ed.Status = "No images for the selected exam";
                return;
            }

            ed.ImageCollection = new List<ImageDescriptor>();
            Dictionary<string, SeriesDescriptor> seriesCollection = new Dictionary<string, SeriesDescriptor>();
            string[] extensions = new string[] { ".dcm", ".tga", ".big" };
            string[] checksopclass = new string[] { "1.2.840.10008.5.1.4.1.1.104.1" };

            foreach (string study in studies)
            {
                List<string> seriesList = study.Split(new string[] { "NEXT_SERIES" }, StringSplitOptions.None).Select(p => p.Trim(new char[] { ',' })).ToList();
                if (seriesList == null || seriesList.Count() == 0) continue;

                // The display name comes from the first study whose header has more than seven
                // STUDY_INFO fields, using field 6; once set, later studies leave it alone.
                if (string.IsNullOrEmpty(ed.DisplayName))
                {
                    string study_info = string.Empty;
                    Dictionary<string, string> studyInfo = GetParts(seriesList[0]);
                    studyInfo.TryGetValue("STUDY_INFO", out study_info);
                    string[] studyParts = (study_info ?? string.Empty).Split('^');
                    if (studyParts.Length > 7) ed.DisplayName = studyParts[6];
                }

                // Dropping the study header leaves only series pieces; a study with no series is
                // skipped.
                seriesList.RemoveAt(0); //1st part assumed to be a "header";
                if (seriesList.Count() == 0)
                {
                    continue;
                }
                foreach (string series in seriesList)
                {
                    List<string> imageList = series.Split(new string[] { "NEXT_IMAGE" }, StringSplitOptions.None).Select(p => p.Trim(new char[] { ',' })).ToList();
                    if (imageList == null || imageList.Count() == 0) continue;


                    // The series header is parsed before removal, because modality, number and
                    // description come from it and apply to every image in the series.
                    Dictionary<string, string> info = GetParts(imageList[0]);
                    imageList.RemoveAt(0); //1st part assumed to be a "header";
                    if (imageList.Count() == 0)
                    {
                        continue;
                    }

                    string modality = string.Empty;
                    string seriesNumber = string.Empty;
                    string seriesDescription = string.Empty;

                    info.TryGetValue("SERIES_MODALITY", out modality);
                    info.TryGetValue("SERIES_NUMBER", out seriesNumber);
                    info.TryGetValue("SERIES_DESCRIPTION", out seriesDescription);

                    // Each image piece is parsed on its own; pieces without IMAGE_INFO are skipped
                    // without creating a series.
                    foreach (string img in imageList)
                    {
                        Dictionary<string, string> imginfo = GetParts(img);

                        string imageInfo = string.Empty;
                        string sopClass = string.Empty;

                        imginfo.TryGetValue("IMAGE_INFO", out imageInfo);
                        imginfo.TryGetValue("IMAGE_SOP_CLASS_UID", out sopClass);

                        if (string.IsNullOrEmpty(imageInfo)) continue;

                        string[] values = imageInfo.Split('^');

                        var image = new ImageDescriptor();
                        // IMAGE_INFO is caret-delimited like the version-one lines: 2 image path,
                        // 3 abstract path, 4 description.
                        image.ImageFilePath = values.Length > 2 ? values[2] : null;

                        string extension = Path.GetExtension(image.ImageFilePath);
                        if (!string.IsNullOrEmpty(extension) && string.Compare(extension, ".TGA", true) == 0)
                        {
                            string bigfilepath = Path.ChangeExtension(image.ImageFilePath, ".BIG");
                            if (File.Exists(bigfilepath))
                                image.ImageFilePath = bigfilepath;
                        }
                        image.TextFilePath = Path.ChangeExtension(image.ImageFilePath, ".txt");
                        image.AbstractFilePath = values.Length > 3 ? values[3] : null;
                        // Every image takes the series number from its series header, not from its
                        // own fields.
                        image.SeriesNumber = seriesNumber;


                        bool isRadiology = extensions.Any(x => image.ImageFilePath.ToLower().EndsWith(x));
                        // A radiology file whose SOP class is listed in checksopclass is grouped
                        // as a document and gets the magpdf.bmp abstract unless it already has an
                        // .abs abstract.
                        if (isRadiology && checksopclass.Contains(sopClass))
                        {        // identifies an encapsulated pdf dicom file
                            isRadiology = false;
                            if (string.IsNullOrEmpty(image.AbstractFilePath) || !image.AbstractFilePath.ToLower().EndsWith(".abs")) image.AbstractFilePath = "magpdf.bmp";
                        }
                        // Radiology keys are the bare series number, so images from different
                        // studies with the same series number land in one series. Documents always
                        // get a fresh "Note_n" key, as in version one.
                        string key = string.Empty;
                        if (!isRadiology) key = string.Format("Note_{0}", seriesCollection.Count);
                        else if (string.IsNullOrEmpty(seriesNumber)) key = "Rad_0";
                        else key = seriesNumber;

                        if (!seriesCollection.ContainsKey(key))
                        {
                            bool textExtracted = false;
                            // A document series without a header description borrows caret field 4
                            // of its first image, but only when IMAGE_INFO has at least six
                            // fields.
                            if (!isRadiology && string.IsNullOrEmpty(seriesDescription) && values.Length > 5)
                            {
                                seriesDescription = values[4];
                                textExtracted = true;
                            }

                            seriesCollection.Add(key, new SeriesDescriptor
                            {
                                ImageCollection = new List<ImageDescriptor> { image },
                                EntityType = isRadiology ? EHREntityType.RadiologyReport : EHREntityType.TIUNote,
                                Modality = modality,
                                SeriesDescription = seriesDescription,
                                Caption = string.Format("S: {0}; {1}", image.SeriesNumber, seriesDescription),
                            });

                            // The borrowed description is cleared again, so the next document in
                            // the same series header borrows its own instead of inheriting this
                            // one.
                            if (textExtracted) seriesDescription = string.Empty; //reset the flag if it had been set
                        }
                        else
                        {
                            seriesCollection[key].ImageCollection.Add(image);
                        }
                        ed.ImageCollection.Add(image);
                    }
                }
            }
            if (seriesCollection.Count > 0)
            {
                // Ids come from a process-wide counter in creation order, so sorting by Id puts
                // the series in the order they were first met in the reply.
                ed.SeriesCollection = new List<SeriesDescriptor>(seriesCollection.Values.ToList().OrderBy(x => x.Id));
                // The status is set only when a series was built; otherwise the entity keeps its
                // earlier status.
                ed.Status = string.Format("{0} Images for the selected Radiology Exam", ed.ImageCollection.Count);
            }
            sw.Stop();
            RpcLog("MAGN CPRS IMAGE LIST", "PARSE", sw.ElapsedMilliseconds);
        }

        /// <summary>
        /// Fills in the descriptors supplied with TIU note details
        /// </summary>
        /// <param name="ed">EHREntityDescriptor instance to fill details for</param>
        public void FillNoteDetails(EHREntityDescriptor ed)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            // Notes use the same line layout as version-one exams, but every line becomes its own
            // series.
            Response = Caller.CallRPCText("MAG3 CPRS TIU NOTE", ed.UID);

            if (string.IsNullOrEmpty(Response)) return;

            Caller.DisplayResponse(Response);
            sw.Stop();
            RpcLog("MAG3 CPRS TIU NOTE", "GET", sw.ElapsedMilliseconds);
            sw.Restart();

            ed.EntityType = EHREntityType.TIUNote;
            string[] lineSeparators = new string[] { "\r\n" };
            List<string> lines = Response.Split(lineSeparators, StringSplitOptions.None).ToList();

            if (lines.Count > 0)
            {
                // Header caret fields: 1 status, 3 display name, which has the patient name
                // removed.
                string[] header = lines[0].Split('^');
                ed.Status = header.Length > 1 ? header[1] : null;
                ed.DisplayName = CleanDisplayName(header.Length > 3 ? header[3] : null, ed);
            }

            if (lines.Count > 1)
            {
                ed.ImageCollection = new List<ImageDescriptor>();
                ed.SeriesCollection = new List<SeriesDescriptor>();
                for (int i = 1; i < lines.Count; ++i)
                {
                    if (string.IsNullOrEmpty(lines[i])) continue;

                    string[] values = lines[i].Split('^');

                    var image = new ImageDescriptor();
                    image.ImageFilePath = values.Length > 2 ? values[2] : null;
                    // Notes never get a text file path.
                    image.TextFilePath = null;
                    image.AbstractFilePath = values.Length > 3 ? values[3] : null;
                    // Caret fields used per line: 2 image path, 3 abstract path, 4 title, 33
                    // restriction code, 34 message.
                    image.Title = values.Length > 4 ? values[4] : null;
                    image.Message = values.Length > 34 ? values[34] : null;
                    // An image is restricted only when field 33 equals "22"; shorter lines are
                    // never restricted.
                    image.Restricted = values.Length > 33 ? values[33] == "22" : false;

                    // When the abstract is not an .abs file, .pdf and .dcm images get the
                    // magpdf.bmp placeholder and .xml images get maghtml.bmp, unless the abstract
                    // already names that placeholder.
                    if (!image.AbstractFilePath.ToLower().EndsWith(".abs"))
                    {
                        if (!image.AbstractFilePath.Contains("magpdf.bmp") && (image.ImageFilePath.ToLower().EndsWith(".pdf") || image.ImageFilePath.ToLower().EndsWith(".dcm")))
                            image.AbstractFilePath = "magpdf.bmp";
                        else if (!image.AbstractFilePath.Contains("maghtml.bmp") && image.ImageFilePath.ToLower().EndsWith(".xml"))
                            image.AbstractFilePath = "maghtml.bmp";
                    }
                    // One series per note image, titled with the image title and with no modality
                    // or caption.
                    ed.SeriesCollection.Add(new SeriesDescriptor
                    {
                        ImageCollection = new List<ImageDescriptor> { image },
                        EntityType = EHREntityType.TIUNote,
                        SeriesDescription = image.Title,
                    });
                    ed.ImageCollection.Add(image);
                }
            }
            sw.Stop();
            RpcLog("MAG3 CPRS TIU NOTE", "PARSE", sw.ElapsedMilliseconds);
        }

        private string CleanDisplayName(string text, EHREntityDescriptor Entity)
        {
            // Removes every occurrence of the patient name and trims; the name must be filled and
            // non-empty, because string.Replace rejects a null or empty search string.
            return text == null ? null : text.Replace(Entity.PatientDescriptor.PatientName, "").Trim();
        }

        /// <summary>
        /// Maximum characters stored in one parameter instance by SaveLargeValue.
        /// </summary>
        private static int BlockSize = 230;

        /// <summary>
        /// Cuts text into consecutive BlockSize pieces, the last one shorter; for example 500
        /// characters give blocks of 230, 230 and 40, and an empty string gives no blocks.
        /// </summary>
        IEnumerable<string> CreateBlocks(string text)
        {
            var list = new List<string>();
            int totalLength = text.Length, blockSize = BlockSize;
            for (int i = 0; i < totalLength; i += blockSize)
            {
                if (i + blockSize > totalLength) blockSize = totalLength - i;
                list.Add(text.Substring(i, blockSize));
            }
            return list;
        }

        /// <summary>
        /// Save a string as a USR level parameter instance split over multiple instances
        /// </summary>
        /// <param name="value">Value to save</param>
        public void SaveLargeValue(string instance, string value)
        {
            try
            {
                // The count is saved before the blocks, so ReadLargeValue knows how many numbered
                // instances to read; for instance "X" with 500 characters writes X_Count "3", then
                // X_0, X_1 and X_2.
                var list = CreateBlocks(value);
                SaveValue(string.Format("{0}_Count", instance), list.Count().ToString());
                int cnt = 0;
                foreach(var item in list)
                {
                    SaveValue(string.Format("{0}_{1}", instance, cnt++), item);
                }

            }
            catch(Exception e)
            {
                // Any exception is written to the console and passed on, so a failed save stops
                // at the failed block and reaches the caller.
                Console.WriteLine(e.Message);
                throw;
            }
        }

        /// <summary>
        /// Reads a value saved as by SaveLargeValue
        /// </summary>
        /// <param name="instance">instance name to read from</param>
        /// <returns></returns>
        public string ReadLargeValue(string instance)
        {
            // Returns null when the count is missing, not a number, or zero or less; an empty
            // value saved by SaveLargeValue stores a count of "0" and so reads back as null.
            string countStr = ReadValue(string.Format("{0}_Count", instance));
            if (string.IsNullOrEmpty(countStr)) return null;

            int count = 0;
            if (!int.TryParse(countStr, out count)) return null;
            if (count <= 0) return null;

            string value = "";
            // Blocks are joined in index order 0 to count-1, rebuilding the string exactly as it
            // was cut.
            for(int i=0; i < count; ++i)
            {
                value += ReadValue(string.Format("{0}_{1}", instance, i));
            }
            return value;
        }

        /// <summary>
        /// Save a string as a USR level parameter instance
        /// </summary>
        /// <param name="value">Value to save</param>
        public void SaveValue(string instance, string value)
        {
            try
            {
                // The call carries "CALRENOR PARAMETER", the value, the "USR" level and the instance
                // name; the reply overwrites Response.
                Response = Caller.CallRPCText("CIAVMRPC SETPAR", new object[] { "CALRENOR PARAMETER", value, "USR", instance });
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw;
            }
        }

        /// <summary>
        /// Reads a value saved as by SaveValue
        /// </summary>
        /// <param name="instance">instance name to read from</param>
        /// <returns></returns>
        public string ReadValue(string instance)
        {
            Response = Caller.CallRPCText("CIAVMRPC GETPAR", new object[] { "CALRENOR PARAMETER", "USR", instance });
            // A single trailing CRLF is stripped, so the stored text comes back without the reply
            // terminator.
            if (Response.EndsWith("\r\n"))
            {
                Response = Response.Substring(0, Response.Length - 2);
            }
            return Response;
        }

        /// <summary>
        /// Returns every reply line as a separate key, including an empty last line when the reply
        /// ends with CRLF; a null or empty reply gives null.
        /// </summary>
        public List<string> GetUserSecurityKeys()
        {
            Response = Caller.CallRPCText("MAGGUSERKEYS", null);
            if (string.IsNullOrEmpty(Response)) return null;

            Caller.DisplayResponse(Response);
            string[] lineSeparators = new string[] { "\r\n" };
            List<string> lines = Response.Split(lineSeparators, StringSplitOptions.None).ToList();

            if (lines.Count > 0)
            {
                return lines;
            }
            return null;
        }

        /// <summary>
        /// Builds a multi-line trace with the call name, GET or PARSE, and the elapsed
        /// milliseconds, and sends it to the caller's status display under "TRACE".
        /// </summary>
        private void RpcLog(string rpc, string action, long timeTaken)
        {
            string text = string.Empty;
            text = "RPC Log\n";
            text += string.Format("RPC: {0}\n", rpc);
            text += string.Format("Action: {0}\n", action);
            text += string.Format("Time Taken: {0} ms\n", timeTaken);

            Caller.DisplayStatus(text, "TRACE");
        }
    }

    /// <summary>
    /// Describes a logical series of ImageDescriptors
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class SeriesDescriptor
    {
        /// <summary>
        /// Interlocked.Increment gives each new series a unique, increasing Id even when series are
        /// built on several threads; RPCClient relies on this order when sorting series.
        /// </summary>
        public SeriesDescriptor()
        {
            Id = System.Threading.Interlocked.Increment(ref Counter);
        }
        /// <summary>
        /// Shared by all instances and not a data member, so it is not serialized and restarts from
        /// zero in each process.
        /// </summary>
        static int Counter = 0;

        [System.Runtime.Serialization.DataMemberAttribute]
        public EHREntityType EntityType { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public string SeriesDescription { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public List<ImageDescriptor> ImageCollection { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public int Id { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Modality { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Caption { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public ImagePathType PathType { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool IsMultiframe { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public int FrameCount { get; set; }
    }
}
