/*
 * Tests of the imaging controls (image viewer, document viewer, engine options) and
 * of the viewer's service bridge. The engine is the RadCoreLib stand-in; what it was given
 * is read back from the control inside each viewer. Settings is process-wide, so tests run one
 * at a time.
 */
using System.Collections.Generic;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Windows.Forms;
using VELVOVO.EHRDisplay.Bridge.Viewer;
using VELVOVO.EHRDisplay.Common;
using VELVOVO.EHRDisplay.RadCore.Net;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RadCore.Tests
{
    public class RadCoreTests
    {
        /// <summary>
        /// Builds a series of one entity type and modality, with one ImageDescriptor per file name.
        /// The names do not have to exist on disk for these tests.
        /// </summary>
        private static SeriesDescriptor Series(EHREntityType type, string modality, params string[] files)
        {
            return new SeriesDescriptor
            {
                EntityType = type,
                Modality = modality,
                ImageCollection = files.Select(f => new ImageDescriptor { ImageFilePath = f }).ToList()
            };
        }

        /// <summary>
        /// The CT case finds its own rows and columns among the settings. "ZZ" has no keys of its
        /// own and falls back to the Default ones, 4 by 5.
        /// </summary>
        [Theory]
        [InlineData("CT", 2, 1)]
        [InlineData("ZZ", 4, 5)]
        public void J13_StartLoad_BuildsExamWithModalityHangingProtocol_ThenDisplaysAndCloses(string modality, int rows, int columns)
        {
            // Settings is shared by the whole process, so it is cleared before the keys this case
            // needs are set.
            Settings.Instance.Clear();
            Settings.Instance.SetIntValue("DisplaySets.CT.ImageBox.Rows", 2);
            Settings.Instance.SetIntValue("DisplaySets.CT.ImageBox.Columns", 1);
            Settings.Instance.SetIntValue("DisplaySets.Default.ImageBox.Rows", 4);
            Settings.Instance.SetIntValue("DisplaySets.Default.ImageBox.Columns", 5);
            EHREntityDescriptor entity = new EHREntityDescriptor
            {
                SeriesCollection = new List<SeriesDescriptor>
                {
                    Series(EHREntityType.RadiologyReport, modality, "a1.dcm", "a2.dcm"),
                    Series(EHREntityType.RadiologyReport, modality, "b1.dcm"),
                    Series(EHREntityType.TIUNote, "", "note.pdf")
                }
            };
            // Each series is wrapped in an ImageSet with its entity. Progress is watched on the
            // first set only.
            List<ImageSet> sets = entity.SeriesCollection.Select(s => new ImageSet(entity, s)).ToList();
            List<double> progress = new List<double>();
            sets[0].LoadProgressChanged += s => progress.Add(s.LoadProgress);

            ImageViewer viewer = new ImageViewer();
            viewer.StartLoad(sets);

            // Controls[0] is the engine control, and its DisplayController records what the viewer
            // handed it.
            var engine = (AxRadCoreLib.AxImageViewer)viewer.Controls[0];
            var controller = (RadCoreLib.DisplayController)engine.DisplayController;
            RadCoreLib.Exam exam = Assert.Single(controller.Exams);
            Assert.Equal(entity.Id, exam.Id);
            // Only the two radiology series become image sets of the exam, with matching ids. The
            // TIU note series holding the PDF is left out.
            Assert.Equal(entity.SeriesCollection.Take(2).Select(s => s.Id), exam.ImageSets.Select(s => s.Id));
            Assert.Equal(new[] { "a1.dcm", "a2.dcm" }, exam.ImageSets[0].Images);
            Assert.Equal(rows, exam.HangingProtocol.ImageBoxRows);
            Assert.Equal(columns, exam.HangingProtocol.ImageBoxColumns);
            // The first set has two images, so its progress is reported as 50 and then 100, after
            // which the set counts as ready.
            Assert.Equal(new[] { 50.0, 100.0 }, progress);
            Assert.True(sets[0].IsReady);

            // Display points the engine at the exam's id. Close then removes the exam and sets the
            // displayed id back to 0.
            viewer.Display(entity);
            Assert.Equal(entity.Id, controller.DisplayedExamId);
            viewer.Close(entity);
            Assert.Empty(controller.Exams);
            Assert.Equal(0, controller.DisplayedExamId);
        }

        [Fact]
        public void J14_DocumentViewer_AddsSelectsAndUnloadsDocuments()
        {
            DocumentViewer viewer = new DocumentViewer();
            // Here too the engine is the viewer's first control. Documents are keyed by the path
            // they were added with.
            var engine = (AxRadCoreLib.AxDocumentViewer)viewer.Controls[0];

            viewer.AddDocument("one.pdf", "One");
            viewer.AddDocument("two.pdf", "Two");
            viewer.AddDocument("three.pdf", "Three");
            viewer.SelectDocument("two.pdf");
            // SetLayout(1, 2) is expected to leave the engine with two columns.
            viewer.SetLayout(1, 2);
            Assert.Equal(new[] { "one.pdf", "two.pdf", "three.pdf" }, engine.Documents.Select(d => d.Key));
            Assert.Equal("two.pdf", engine.SelectedDocument);
            Assert.Equal(2, engine.Columns);

            // Removing the selected document also clears the selection.
            viewer.RemoveDocument("two.pdf");
            Assert.Null(engine.SelectedDocument);
            // Close unloads the documents whose paths appear among the entity's images, here
            // one.pdf, which leaves only three.pdf.
            viewer.Close(new EHREntityDescriptor
            {
                ImageCollection = new List<ImageDescriptor> { new ImageDescriptor { ImageFilePath = "one.pdf" } }
            });
            Assert.Equal(new[] { "three.pdf" }, engine.Documents.Select(d => d.Key));
        }

        [Fact]
        public void J15_Options_ReadFromSettingsOnLoad_SavedAndReadAsText()
        {
            Settings.Instance.Clear();
            // The value is set before the viewer is created, so that loading can pick it up.
            Settings.Instance.SetStringValue("Memory.MinVirtualMemoryLevel", "5");
            using (Form form = new Form())
            {
                ImageViewer viewer = new ImageViewer();
                form.Controls.Add(viewer);
                // The options are read from Settings when the control loads, and that needs the
                // form shown and its messages pumped.
                form.Show();
                Application.DoEvents();

                Options options = viewer.Options;
                Assert.Equal("5", options["Memory.MinVirtualMemoryLevel"]);
                // A key set only in memory is dropped when Read without arguments loads the
                // options from Settings again.
                options["Stale"] = "1";
                options.Read();
                Assert.Null(options["Stale"]);

                // Read also accepts the serialized text of a dictionary. Save gives back text in
                // that same form, so a second Options over a new engine object reads "2x2" from
                // it.
                options.Read(new Dictionary<string, string> { { "Layout", "2x2" } }.Serialize());
                Assert.Equal("2x2", options["Layout"]);
                Options copy = new Options(new RadCoreLib.Options());
                copy.Read(options.Save());
                Assert.Equal("2x2", copy["Layout"]);
            }
        }

        [Fact]
        public void J12_ViewerServiceHost_ListensOnItsPipe_UntilStopped()
        {
            // Mono opens the pipe host but has no duplex net.pipe client: the relay of Connect,
            // SetOptions, Display and Close is followed through the code.
            ViewerServiceHost host = new ViewerServiceHost();
            host.StartService();
            // Reflection reaches the private ServiceHost, whose state is the one thing the end of
            // the test can check.
            var pipeHost = (ServiceHost)typeof(ViewerServiceHost).GetField("_ViewerServiceHost", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host);
            // Mono's pipe listener starts accepting on its own thread; closing it before then can
            // wait out the binding's one-minute close timeout.
            System.Threading.Thread.Sleep(300);
            using (var client = new NamedPipeClientStream(".", @"EHRDisplayService\ISIEHRDisplayViewerService", PipeDirection.InOut))
            {
                // Connecting within 5 s shows that the host is listening on that pipe. The client
                // is disposed before the host is stopped.
                client.Connect(5000);
                Assert.True(client.IsConnected);
            }
            host.StopService();
            // A second StopService on a host that is already stopped must not throw.
            host.StopService();
            // Mono's listener keeps its socket after the host is closed, so the host's state tells.
            Assert.Equal(CommunicationState.Closed, pipeHost.State);
        }
    }
}
