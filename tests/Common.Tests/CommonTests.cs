/*
 * Tests of the common library through its own classes: settings, the RPC client over a server
 * that answers CRLF-separated text, the study parser, the XML serializer, image-share access,
 * logging and Targa decoding.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using VELVOVO.EHRDisplay.Common;
using Xunit;

namespace Common.Tests
{
	/// <summary>Answers each RPC from a table and keeps CIAVMRPC parameters as the server does.</summary>
	class FakeServer : IRPCClient
	{
		/// <summary>
		/// The table is keyed by RPC name and gives the raw reply; any RPC not in it answers null,
		/// which the client tests treat as no reply.
		/// </summary>
		public Dictionary<string, string> Replies = new Dictionary<string, string>();
		/// <summary>
		/// Values kept by the fake SETPAR and GETPAR: SETPAR takes its key from the fourth argument
		/// and its value from the second, while GETPAR looks the key up in the third.
		/// </summary>
		public Dictionary<string, string> Parameters = new Dictionary<string, string>();
		/// <summary>
		/// Only the event name of each DisplayStatus call is kept, not the status text.
		/// </summary>
		public List<string> Statuses = new List<string>();

		/// <summary>
		/// Param is expected to be an object array for the two parameter RPCs; any other argument
		/// leaves p null, and indexing it then throws NullReferenceException.
		/// </summary>
		public string CallRPCText(string RPCName, object Param)
		{
			object[] p = Param as object[];
			if (RPCName == "CIAVMRPC SETPAR") { Parameters[(string)p[3]] = (string)p[1]; return "1\r\n"; }
			// A missing parameter answers a bare CRLF rather than null, so the client sees an
			// empty first line.
			if (RPCName == "CIAVMRPC GETPAR") return (Parameters.TryGetValue((string)p[2], out string v) ? v : "") + "\r\n";
			return Replies.TryGetValue(RPCName, out string r) ? r : null;
		}

		/// <summary>
		/// Lists come from the same table as text, so a test passes whichever of the two calls the
		/// client makes.
		/// </summary>
		public string CallRPCList(string RPCName, object Param) { return CallRPCText(RPCName, Param); }
		public void SetParam(string name, string value) { }
		public void DisplayResponse(string Response) { }
		public void DisplayStatus(string status, string eventName = "STATUS") { Statuses.Add(eventName); }
	}

	public class CommonTests
	{
		[Fact]
		public void SettingsSaveReadRoundTripAndNotify()
		{
			// Settings.Instance is shared by every test in the process, so it is cleared before
			// the round trip and again before Read.
			Settings settings = Settings.Instance;
			settings.Clear();
			settings.SetIntValue("Rows", 3);
			settings.SetBoolValue("Flag", true);
			settings.SetStringValue("Name", "a \"quoted\" value");
			string json = settings.Save();

			settings.Clear();
			settings.Read(json);
			Assert.Equal(3, settings.GetIntValue("Rows"));
			Assert.True(settings.GetBoolValue("Flag"));
			Assert.Equal("a \"quoted\" value", settings.GetStringValue("Name"));
			// A value that does not parse as an integer falls back to the given default, just as a
			// missing key does.
			settings.SetStringValue("Rows", "abc");
			Assert.Equal(7, settings.GetIntValue("Rows", 7));
			Assert.Equal(7, settings.GetIntValue("Missing", 7));

			int raised = 0;
			EventHandler handler = (s, e) => raised++;
			settings.SettingsChanged += handler;
			settings.SetModified();
			// The handler is removed before the assert, so the count reflects only the single
			// SetModified call.
			settings.SettingsChanged -= handler;
			Assert.Equal(1, raised);
		}

		[Fact]
		public void SessionUserKeysAndPatientComeFromTheServer()
		{
			var server = new FakeServer();
			// The asserts expect the status code and text from the first line, split at the caret
			// and the bar, and the domain, user and password from the third line, split at the
			// backslash and the caret.
			server.Replies["MAGGUSER2"] = "1^Connected|x\r\nignored\r\nVHA\\imguser^secret";
			server.Replies["BEHOUSCX USERINFO"] = "42^DOE,JANE^more";
			server.Replies["MAGGUSERKEYS"] = "MAG SYSTEM\r\nMAGCAP ADMIN";
			// The asserts expect name and sex from pieces 1 and 2 and the patient ID from piece
			// 11, the last one.
			server.Replies["BEHOPTCX PTINFO"] = "DOE,JOHN^M^2450101^4^5^6^7^8^9^10^666000001";
			var client = new RPCClient(server);

			SessionDescriptor session = client.GetSessionDescriptor();
			Assert.Equal("1", session.StatusCode);
			Assert.Equal("Connected", session.StatusText);
			Assert.Equal("VHA", session.ImageServerDomainName);
			Assert.Equal("imguser", session.ImageServerUsername);
			Assert.Equal("secret", session.ImageServerPassword);

			UserDescriptor user = client.GetUserDescriptor();
			Assert.Equal("42", user.DUZ);
			Assert.Equal("DOE,JANE", user.Name);
			Assert.Equal(new[] { "MAG SYSTEM", "MAGCAP ADMIN" }, client.GetUserSecurityKeys());

			var patient = new PatientDescriptor();
			client.FillPatientDetails(patient, "7");
			Assert.Equal("DOE,JOHN", patient.PatientName);
			Assert.Equal("M", patient.PatientSex);
			Assert.Equal("666000001", patient.PatientID);
		}

		[Fact]
		public void EmptyRepliesGiveNoDescriptors()
		{
			var server = new FakeServer();
			// No MAGGUSER2 or MAGGUSERKEYS reply is set, so the fake answers null for them. The
			// user reply has a single piece, and each call is expected to give null.
			server.Replies["BEHOUSCX USERINFO"] = "onefield";
			var client = new RPCClient(server);
			Assert.Null(client.GetSessionDescriptor());
			Assert.Null(client.GetUserDescriptor());
			Assert.Null(client.GetUserSecurityKeys());
		}

		[Fact]
		public void RadiologyExamBecomesImageAndDocumentSeries()
		{
			var server = new FakeServer();
			// One study with two series: the first has two CT images, and the second has one image
			// whose SOP class differs. That second series is expected to become a document series.
			server.Replies["MAGN CPRS IMAGE LIST"] = "0^header"
				+ "NEXT_STUDY,STUDY_INFO|1^2^3^4^5^6^CT CHEST^8"
				+ "NEXT_SERIES,SERIES_NUMBER|1,SERIES_MODALITY|CT,SERIES_DESCRIPTION|AXIAL"
				+ "NEXT_IMAGE,IMAGE_INFO|1^x^img1.dcm^img1.abs^Image 1,IMAGE_SOP_CLASS_UID|1.2.840.10008.5.1.4.1.1.2"
				+ "NEXT_IMAGE,IMAGE_INFO|2^x^img2.dcm^img2.abs^Image 2,IMAGE_SOP_CLASS_UID|1.2.840.10008.5.1.4.1.1.2"
				+ "NEXT_SERIES,SERIES_NUMBER|2,SERIES_MODALITY|OT"
				+ "NEXT_IMAGE,IMAGE_INFO|3^x^doc.dcm^doc.bmp^Report^f,IMAGE_SOP_CLASS_UID|1.2.840.10008.5.1.4.1.1.104.1";
			// The fake ignores RPC arguments, so the UID only has to be non-empty.
			var ed = new EHREntityDescriptor { UID = "123" };
			new RPCClient(server).FillRadExamDetailsV2(ed);

			Assert.Equal(EHREntityType.RadiologyReport, ed.EntityType);
			Assert.Equal("CT CHEST", ed.DisplayName);
			Assert.Equal("3 Images for the selected Radiology Exam", ed.Status);
			Assert.Equal(2, ed.SeriesCollection.Count);
			SeriesDescriptor images = ed.SeriesCollection[0], document = ed.SeriesCollection[1];
			Assert.Equal(EHREntityType.RadiologyReport, images.EntityType);
			Assert.Equal("CT", images.Modality);
			Assert.Equal(2, images.ImageCollection.Count);
			// The text file path is the image file name with its extension changed: img1.dcm gives
			// img1.txt.
			Assert.Equal("img1.txt", images.ImageCollection[0].TextFilePath);
			Assert.Equal(EHREntityType.TIUNote, document.EntityType);
			// The caption joins the series number with the image description: series 2 and Report
			// give "S: 2; Report".
			Assert.Equal("S: 2; Report", document.Caption);
			Assert.Equal("magpdf.bmp", document.ImageCollection[0].AbstractFilePath);
		}

		[Fact]
		public void NoteBecomesOneSeriesPerImage()
		{
			var server = new FakeServer();
			// The display name is the fourth header piece with the patient's name and its
			// following space removed, leaving "Progress Note".
			server.Replies["MAG3 CPRS TIU NOTE"] = "1^COMPLETED^x^DOE,JOHN Progress Note\r\n"
				+ "1^x^scan.pdf^scan.jpg^Scanned\r\n"
				+ "2^x^form.xml^form.jpg^Form\r\n"
				+ "3^x^photo.jpg^photo.abs^Photo" + string.Concat(Enumerable.Repeat("^", 28)) + "^22^Restricted image\r\n";
			var ed = new EHREntityDescriptor { UID = "55", PatientDescriptor = new PatientDescriptor { PatientName = "DOE,JOHN" } };
			new RPCClient(server).FillNoteDetails(ed);

			Assert.Equal(EHREntityType.TIUNote, ed.EntityType);
			Assert.Equal("COMPLETED", ed.Status);
			Assert.Equal("Progress Note", ed.DisplayName);
			Assert.Equal(new[] { "Scanned", "Form", "Photo" }, ed.SeriesCollection.Select(s => s.SeriesDescription));
			// PDF and XML images get fixed abstract files, while the JPEG keeps its own.
			Assert.Equal(new[] { "magpdf.bmp", "maghtml.bmp", "photo.abs" }, ed.ImageCollection.Select(i => i.AbstractFilePath));
			Assert.Equal(new[] { false, false, true }, ed.ImageCollection.Select(i => i.Restricted));
			Assert.Equal("Restricted image", ed.ImageCollection[2].Message);
		}

		[Fact]
		public void LargeValueIsSavedAndReadInBlocks()
		{
			var server = new FakeServer();
			var client = new RPCClient(server);
			// With 500 characters the asserts fit blocks of 230 numbered from 0: 500 = 230 + 230 +
			// 40, so block _2 holds the last 40.
			string value = new string('x', 300) + new string('y', 200);
			client.SaveLargeValue("EHRDisplay.Common", value);

			Assert.Equal("3", server.Parameters["EHRDisplay.Common_Count"]);
			Assert.Equal(40, server.Parameters["EHRDisplay.Common_2"].Length);
			Assert.Equal(value, client.ReadLargeValue("EHRDisplay.Common"));
			// With no count stored, GETPAR answers an empty line and the read gives null.
			Assert.Null(client.ReadLargeValue("Missing"));
		}

		[Fact]
		public void StudyXmlIsParsedIntoStudySeriesAndImages()
		{
			string image = "<captureDate>d</captureDate><description>img</description><diagnosticImageUri>dia</diagnosticImageUri>"
				+ "<dicomImageNumber>4</dicomImageNumber><dicomSequenceNumber>9</dicomSequenceNumber><documentDate>dd</documentDate>"
				+ "<imageId>I1</imageId><imageType>DICOM</imageType><referenceImageUri>ref</referenceImageUri>"
				+ "<sensitive>true</sensitive><thumbnailImageUri>th</thumbnailImageUri>";
			string xml = "<studies><study><captureDate>c</captureDate><capturedBy>b</capturedBy><description>CT HEAD</description>"
				+ "<event>e</event><firstImageId>I1</firstImageId><package>RAD</package><type>t</type><noteTitle>n</noteTitle>"
				+ "<origin>VA</origin><patientId>1V2</patientId><patientName>DOE,JOHN</patientName><procedureDate>p</procedureDate>"
				+ "<procedureDescription>CT</procedureDescription><siteAbbreviation>s</siteAbbreviation><siteName>sn</siteName>"
				+ "<siteNumber>500</siteNumber><specialtyDescription>sd</specialtyDescription><studyClass>CLIN</studyClass>"
				+ "<studyId>S1</studyId><studyPackage>sp</studyPackage><studyType>st</studyType><imageCount>1</imageCount>"
				+ "<firstImage>" + image + "</firstImage>"
				+ "<serieses><series><seriesUid>U1</seriesUid><seriesNumber>3</seriesNumber><modality>CT</modality>"
				+ "<images><image>" + image + "</image></images></series></serieses></study></studies>";

			// ThumbnailImage comes from firstImage, and each series image comes from its images
			// list.
			Study study = StudyParser.ParseStudyByCprs(xml);
			Assert.Equal("S1", study.StudyId);
			Assert.Equal("DOE,JOHN", study.Patient.FullName);
			Assert.Equal(4, study.ThumbnailImage.DicomImageNumber);
			Assert.Equal(9, study.ThumbnailImage.DicomSequenceNumber);
			Assert.Equal(1, study.SeriesCount);
			VELVOVO.EHRDisplay.Common.Image parsed = study.Series[0].Images.Single();
			Assert.Equal("3", parsed.SeriesNumber);
			// The instance number is expected to match dicomSequenceNumber (9), not
			// dicomImageNumber (4), and the series number is copied from the enclosing series.
			Assert.Equal(9, parsed.InstanceNumber);
			Assert.True(parsed.Sensitive);
		}

		/// <summary>
		/// XmlSerializer needs a public type with public settable properties, so Item is public.
		/// </summary>
		public class Item { public string Name { get; set; } public int Count { get; set; } }

		[Fact]
		public void SerializerWritesAndReadsXmlTextAndFiles()
		{
			var item = new Item { Name = "a", Count = 2 };
			Item back = Serializer.DeSerializeObject<Item>(Serializer.SerializeObject(item));
			Assert.Equal(2, back.Count);

			string path = Path.GetTempFileName();
			Serializer.SerializeObject(item, path);
			Assert.Equal("a", Serializer.DeSerializeObjectFile<Item>(path).Name);
			File.Delete(path);
			// Malformed XML is expected to give null rather than throw.
			Assert.Null(Serializer.DeSerializeObject<Item>("<not xml"));
			// XmlSerializer cannot handle a dictionary, so the call throws. The next assert
			// expects no file left behind at the path already deleted above.
			Assert.Throws<InvalidOperationException>(() => Serializer.SerializeObject(new Dictionary<string, string>(), path));
			Assert.False(File.Exists(path));
		}

		[Fact]
		public void ImageShareIsKeptOnlyWhileConnected()
		{
			// No share answers here, so connecting fails and the path is not kept.
			var shares = new UNCAccessMgr();
			// No share answers here, so Add reports failure and the path is not kept.
			Assert.False(shares.Add(@"\\server\share", "user", "VHA", "secret"));
			Assert.False(shares.HasUNCPath(@"\\server\share"));
			// A path added with a ready UNCAccess object is dropped again by Disconnect.
			shares.Add(@"\\server\share", new UNCAccess());
			shares.Disconnect(@"\\server\share");
			Assert.False(shares.HasUNCPath(@"\\server\share"));
		}

		[Fact]
		public void LoggerSendsStatusAndTraceToAppendersAndFileLoggerWrites()
		{
			var seen = new List<string>();
			// The logger is shared, so the appender keeps only lines starting with "test ",
			// shutting out other tests' output.
			Logger.Instance.SetAppender((text, eventName) => { if (text.StartsWith("test ")) seen.Add(eventName + ":" + text); });
			Logger.Write("test {0}", 1);
			Logger.WriteTrace("test {0}", 2);
			Assert.Equal(new[] { "STATUS:test 1", "TRACE:test 2" }, seen);

			string path = Path.GetTempFileName();
			FileLogger.FilePath = path;
			FileLogger.Write("Displaying {0}...", "exam");
			// A null FilePath stops file logging, so the file ends with the first line and its
			// newline.
			FileLogger.FilePath = null;
			FileLogger.Write("not written");
			Assert.EndsWith("Displaying exam..." + Environment.NewLine, File.ReadAllText(path));
			File.Delete(path);
		}

		[Fact]
		public void TargaImagesDecodeToBitmaps()
		{
			// 2x2, 24 bits, bottom-left origin: the first row in the file is the bottom row.
			byte[] header = { 0, 0, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 2, 0, 2, 0, 24, 0 };
			// Targa stores each pixel as blue, green, red. The file's first row therefore holds
			// the blue pixels expected at y = 1 and its second row the red ones at y = 0.
			byte[] pixels = { 255, 0, 0, 255, 0, 0, 0, 0, 255, 0, 0, 255 };
			using (Bitmap bitmap = TargaImage.LoadImage(new MemoryStream(header.Concat(pixels).ToArray())))
			{
				Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
				Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), bitmap.GetPixel(1, 1).ToArgb());
			}

			// 1x1, 16 bits (1-5-5-5, alpha bit set): pure green.
			byte[] header16 = { 0, 0, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 0, 1, 0, 16, 0x21 };
			using (Bitmap bitmap = TargaImage.LoadImage(new MemoryStream(header16.Concat(new byte[] { 0xE0, 0x83 }).ToArray())))
			{
				Color c = bitmap.GetPixel(0, 0);
				Assert.Equal(0, c.R);
				// The green channel has 5 bits, and its top value 31 is widened by a three-bit
				// left shift to 248.
				Assert.Equal(248, c.G);
				Assert.Equal(0, c.B);
			}
		}
	}
}
