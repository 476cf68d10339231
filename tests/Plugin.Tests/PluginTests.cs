/*
 * Tests of the plug-in through its own classes under Mono: event string classification,
 * series built from image headers, the DICOM check for encapsulated PDFs and the cancel of a
 * running load and the viewer launch with no viewer installed or one that ends without its
 * ready line. The dispatcher (desktop COM session, Win32 listener) and the view models
 * (WPF's CommandManager, which Mono lacks) cannot run here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using VELVOVO.EHRDisplay.Common;
using VELVOVO.EHRDisplay.Plugin;
using VELVOVO.EHRDisplay.Plugin.AbstractViewer.Common;
using VELVOVO.EHRDisplay.Plugin.CPRS;
using Xunit;

namespace Plugin.Tests
{
	public class PluginTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so every test writes its image, header and
		/// DICOM files into a folder of its own under the temp path, named with a fresh GUID.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), "PluginTests-" + Guid.NewGuid().ToString("N"));

		public PluginTests()
		{
			Directory.CreateDirectory(folder);
		}

		public void Dispose()
		{
			// Removes the folder together with everything the test wrote into it. The viewer
			// executable written by LaunchViewerReturnsWhenStartedViewerEndsWithoutReady lies
			// outside this folder, and that test deletes it itself.
			Directory.Delete(folder, true);
		}

		[Fact]
		public void CPRSMessageClassifiesEventStrings()
		{
			// The asserts expect the XPT prefix to mark a patient change. For the other strings,
			// the second '^' field chooses the kind: RA, TIU or PN, with LR and anything else
			// unknown.
			CPRSMessage patient = new CPRSMessage("1", "XPT^123^RA^");
			// A radiology event with four fields after RA gets them joined into
			// "RPT^CPRS^11^22^33^44". shortReport, with only one field after RA, gets no
			// identifier.
			CPRSMessage report = new CPRSMessage("1", "x^RA^11^22^33^44");
			CPRSMessage shortReport = new CPRSMessage("1", "x^RA^11");
			// For a TIU event the fifth field, 4711, is the identifier and the last field gives
			// HasImages: 2 makes it true, and 0 in the next message makes it false.
			CPRSMessage note = new CPRSMessage("1", "x^TIU^a^b^4711^f^g^h^i^j^k^l^2");
			CPRSMessage noteNoImages = new CPRSMessage("1", "x^TIU^a^b^4712^f^g^h^i^j^k^l^0");
			// A PN event is expected as a TIU note too. It takes its identifier, 815, from the
			// sixth field and reports images even though no count is given.
			CPRSMessage progressNote = new CPRSMessage("1", "x^PN^a^b^c^815");
			CPRSMessage unknown = new CPRSMessage("1", "x^LR^a");

			Assert.Equal(CPRSMessageType.Patient, patient.Type);
			Assert.Equal(CPRSMessageType.RadiologyReport, report.Type);
			Assert.Equal("RPT^CPRS^11^22^33^44", report.Identifier);
			Assert.True(report.HasImages);
			Assert.Null(shortReport.Identifier);
			Assert.Equal(CPRSMessageType.TIUNote, note.Type);
			Assert.Equal("4711", note.Identifier);
			Assert.True(note.HasImages);
			Assert.False(noteNoImages.HasImages);
			Assert.Equal(CPRSMessageType.TIUNote, progressNote.Type);
			Assert.Equal("815", progressNote.Identifier);
			Assert.True(progressNote.HasImages);
			Assert.Equal(CPRSMessageType.Unknown, unknown.Type);
			Assert.False(unknown.HasImages);
			// UID grows with each message built, so the last one made compares greater than the
			// first.
			Assert.True(unknown.UID > patient.UID);
		}

		[Fact]
		public void AbstractLoaderGroupsImagesIntoSeriesFromHeaders()
		{
			// The entity is a radiology report. Series built from it keep that type unless the
			// DICOM check finds a PDF.
			EHREntityDescriptor entity = new EHREntityDescriptor { EntityType = EHREntityType.RadiologyReport };
			entity.ImageCollection = new List<ImageDescriptor>
			{
				Image("a.tga", "2", 3, "0008,0050|Accession Number^SH|1,1|A123", "0008,0060|Modality^CS|1,1|CT", "0008,103E|Series Description^LO|1,1|CHEST"),
				Image("b.dcm", "1", 1),
				Image("c.tga", "2", 1),
				Image("report.dcm", "9", 1),
				Image("photo.jpg", "9", 2),
			};
			// b.dcm is rewritten over the empty file Image left as a DICOM file whose SOP class
			// and single element are not the encapsulated PDF ones, so it stays an ordinary image.
			WriteDicom("b.dcm", "1.2.840.10008.5.1.4.1.1.2", 0x7FE0, 0x0010);
			// report.dcm gets the encapsulated PDF SOP class and element that the loader's DICOM
			// check looks for. This is what splits it from photo.jpg, although both are in series
			// 9.
			WriteDicom("report.dcm", "1.2.840.10008.5.1.4.1.1.104.1", 0x0042, 0x0011);
			// The title is set after Image has built the descriptor; it should come back as the
			// description of the PDF series.
			entity.ImageCollection[3].Title = "Scanned report";
			List<SeriesDescriptor> raised = new List<SeriesDescriptor>();
			AbstractLoader loader = new AbstractLoader();
			loader.SeriesCreatedEvent += raised.Add;

			// The cast selects the BackgroundWorker overload of ProcessEntity and passes no
			// worker.
			loader.ProcessEntity(entity, (System.ComponentModel.BackgroundWorker)null);

			// The raised series must be the very ones, in the same order, that the loader stored
			// on the entity.
			Assert.Equal(entity.SeriesCollection, raised);
			// Five images make four series: series 2 holds a.tga and c.tga, series 1 holds b.dcm,
			// and the two series 9 files part because only report.dcm is a PDF.
			Assert.Equal(4, raised.Count);
			Assert.Equal("CHEST", raised[0].SeriesDescription);
			Assert.Equal("CT", raised[0].Modality);
			// The caption is built from the header: accession A123, then "S:" with series number
			// 2, then the description CHEST after an empty segment.
			Assert.Equal("A123 S:2; ; CHEST", raised[0].Caption);
			// Images within a series are ordered by ImageNumber, so c.tga (1) comes before a.tga
			// (3) even though it was listed after it.
			Assert.Equal(new[] { "c.tga", "a.tga" }, raised[0].ImageCollection.Select(i => Path.GetFileName(i.ImageFilePath)));
			// b.dcm's header has no series description, so the series gets "Series " followed by
			// its series number.
			Assert.Equal("Series 1", raised[1].SeriesDescription);
			Assert.Equal(EHREntityType.RadiologyReport, raised[1].EntityType);
			Assert.Equal("Scanned report", raised[2].SeriesDescription);
			Assert.Equal(EHREntityType.TIUNote, raised[2].EntityType);
			// The PDF series shows the fixed magpdf.bmp abstract instead of one made from the
			// file.
			Assert.Equal("magpdf.bmp", raised[2].ImageCollection[0].AbstractFilePath);
			Assert.Equal("photo.jpg", Path.GetFileName(raised[3].ImageCollection[0].ImageFilePath));
		}

		[Fact]
		public void AbstractLoaderReplaysSeriesFillingMissingDescriptions()
		{
			ImageDescriptor known = Image("a.tga", "4", 1, "0008,0050|Accession Number^SH|1,1|A9", "0008,103E|Series Description^LO|1,1|KNEE");
			// A description of "<Unknown>" in the header counts as none, so series 5 gets the same
			// "Series 5" fallback as a missing one.
			ImageDescriptor unknown = Image("b.tga", "5", 1, "0008,103E|Series Description^LO|1,1|<Unknown>", "0008,0050|Accession Number^SH|1,1|A9");
			EHREntityDescriptor entity = new EHREntityDescriptor();
			entity.SeriesCollection = new List<SeriesDescriptor>
			{
				new SeriesDescriptor { ImageCollection = new List<ImageDescriptor> { known } },
				new SeriesDescriptor { ImageCollection = new List<ImageDescriptor> { unknown } },
				new SeriesDescriptor { SeriesDescription = "Kept", Caption = "kept" },
			};
			List<SeriesDescriptor> raised = new List<SeriesDescriptor>();
			AbstractLoader loader = new AbstractLoader();
			loader.SeriesCreatedEvent += raised.Add;

			// With a series collection already on the entity, LoadExam raises those series again
			// rather than grouping images. It fills in only the descriptions and captions that are
			// missing.
			loader.LoadExam(entity, new CancellationTokenSource().Token);

			Assert.Equal(entity.SeriesCollection, raised);
			Assert.Equal("KNEE", raised[0].SeriesDescription);
			// The caption comes from the header: accession A9, "S:" with series number 4, then
			// KNEE.
			Assert.Equal("A9 S:4; KNEE", raised[0].Caption);
			Assert.Equal("Series 5", raised[1].SeriesDescription);
			// A series that already has a caption keeps it unchanged.
			Assert.Equal("kept", raised[2].Caption);
		}

		[Fact]
		public void LaunchViewerWithoutViewerReportsPathAndFails()
		{
			Controller controller = new Controller();
			List<string> statuses = new List<string>();
			controller.StatusEvent += statuses.Add;

			// No viewer file exists under the test's base directory, so the launch fails at once
			// and reports, a single time, the path it looked in.
			Assert.False(controller.LaunchViewer());

			string exePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Viewer", "GARRALIN.ImageViewer.exe");
			// The expected path joins the base directory, the Viewer folder and the executable
			// name in the same way the launch test below writes its file.
			Assert.Equal(new[] { string.Format("Invalid Viewer path ({0})...", exePath) }, statuses);
		}

		[Fact]
		public async Task AbstractLoaderCancelWaitsForBusyRunAfterAnEarlierRunEnded()
		{
			// gate starts set, so the first run's handler returns at once. raised tells the test
			// that a handler has been entered.
			ManualResetEvent gate = new ManualResetEvent(true);
			ManualResetEvent raised = new ManualResetEvent(false);
			EHREntityDescriptor entity = new EHREntityDescriptor { ImageCollection = new List<ImageDescriptor> { Image("a.jpg", "1", 1) } };
			AbstractLoader loader = new AbstractLoader();
			// The handler runs on the load's thread and blocks there while gate is reset, which
			// keeps that run busy.
			loader.SeriesCreatedEvent += series => { raised.Set(); gate.WaitOne(); };
			loader.LoadExamAsync(entity);
			Assert.True(raised.WaitOne(5000));
			Thread.Sleep(500); // the first run ends with nobody waiting for it
			// Both events are reset before the second load starts, so the next wait can only be
			// released by the second run's handler.
			raised.Reset();
			gate.Reset();
			loader.LoadExamAsync(entity);
			Assert.True(raised.WaitOne(5000));

			// The cancel runs on the thread pool because it blocks for as long as the run is busy.
			Task cancel = Task.Run(() => loader.CancelLoadAsync());

			// After 500 ms the cancel must still be waiting on the blocked second run. It must not
			// return early just because the first run has already ended.
			Assert.NotSame(cancel, await Task.WhenAny(cancel, Task.Delay(500)));
			gate.Set();
			// Once the gate opens, the handler returns and the run ends, so the cancel must finish
			// within 5 s.
			Assert.Same(cancel, await Task.WhenAny(cancel, Task.Delay(5000)));
		}

		[Fact]
		public async Task LaunchViewerReturnsWhenStartedViewerEndsWithoutReady()
		{
			string exePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Viewer", "GARRALIN.ImageViewer.exe");
			Directory.CreateDirectory(Path.GetDirectoryName(exePath));
			// The viewer file is a shell script that exits with code 1 and never writes the ready
			// line.
			File.WriteAllText(exePath, "#!/bin/sh\nexit 1\n");
			try
			{
				// The file must be executable before it can be started. WaitForExit lets chmod
				// finish before the launch.
				System.Diagnostics.Process.Start("chmod", "+x \"" + exePath + "\"").WaitForExit();
				// The launch runs on the thread pool so that the test can put a bound on how long
				// it waits.
				Task<bool> launch = Task.Run(() => new Controller().LaunchViewer());

				// The launch must notice that the viewer process ended and return false within 20
				// s, instead of waiting for a ready line that never comes.
				Assert.Same(launch, await Task.WhenAny(launch, Task.Delay(20000)));
				Assert.False(await launch);
			}
			finally
			{
				// Deleting the file lets LaunchViewerWithoutViewerReportsPathAndFails still find
				// no viewer at the same path.
				File.Delete(exePath);
			}
		}

		/// <summary>An image file with its header text file beside it.</summary>
		private ImageDescriptor Image(string name, string seriesNumber, int imageNumber, params string[] header)
		{
			string path = Path.Combine(folder, name);
			// The image stays empty unless WriteDicom rewrites it afterwards. Its header goes into
			// a .txt with the same name beside it, so a.tga gets a.txt.
			File.WriteAllText(path, "");
			// Every header begins with a study date line, followed by the given lines, each in the
			// form tag|name^VR|1,1|value.
			File.WriteAllLines(Path.ChangeExtension(path, ".txt"), new[] { "0008,0020|Study Date^DA|1,1|20240101" }.Concat(header));
			return new ImageDescriptor { ImageFilePath = path, TextFilePath = Path.ChangeExtension(path, ".txt"), SeriesNumber = seriesNumber, ImageNumber = imageNumber };
		}

		/// <summary>A Part-10 file (explicit VR little endian) whose data set holds one OB element.</summary>
		private void WriteDicom(string name, string sopClass, ushort group, ushort element)
		{
			using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(folder, name))))
			{
				byte[] sop = Uid(sopClass);
				byte[] syntax = Uid("1.2.840.10008.1.2.1");
				// The 128-byte zero preamble and the "DICM" marker begin every Part-10 file.
				writer.Write(new byte[128]);
				writer.Write(Encoding.ASCII.GetBytes("DICM"));
				// The group length counts the two meta elements after it, at 8 header bytes plus
				// the value for each. For b.dcm that is 8+26+8+20 = 62, since its 25- and
				// 19-character UIDs are padded to 26 and 20.
				Short(writer, 0x0002, 0x0000, "UL", BitConverter.GetBytes(8 + sop.Length + 8 + syntax.Length));
				Short(writer, 0x0002, 0x0002, "UI", sop);
				Short(writer, 0x0002, 0x0010, "UI", syntax);
				// The SOP Class UID is written again in the data set itself, after the meta group.
				Short(writer, 0x0008, 0x0016, "UI", sop);
				writer.Write(group);
				writer.Write(element);
				// OB takes the long form: two reserved zero bytes, then a four-byte length, here 4
				// for the "%PDF" bytes.
				writer.Write(Encoding.ASCII.GetBytes("OB"));
				writer.Write((ushort)0);
				writer.Write(4u);
				writer.Write(Encoding.ASCII.GetBytes("%PDF"));
			}
		}

		private static byte[] Uid(string uid)
		{
			// DICOM values must have even length, so an odd-length UID gets one trailing NUL byte.
			return Encoding.ASCII.GetBytes(uid.Length % 2 == 0 ? uid : uid + "\0");
		}

		private static void Short(BinaryWriter writer, ushort group, ushort element, string vr, byte[] value)
		{
			// Writes a short-form explicit VR element: tag, two-letter VR, two-byte length, then
			// the value, all little endian as BinaryWriter writes them.
			writer.Write(group);
			writer.Write(element);
			writer.Write(Encoding.ASCII.GetBytes(vr));
			writer.Write((ushort)value.Length);
			writer.Write(value);
		}
	}
}
