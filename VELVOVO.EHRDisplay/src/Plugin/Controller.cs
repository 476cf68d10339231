/*
 * Starts the image viewer process and drives it through one service client that is built on first
 * use. LaunchViewer connects and sends the current settings. When the connection fails, it starts
 * the viewer, waits for its ready line (or its exit), drops the failed client and tries again.
 * Display forwards an entity and only logs failures. CloseViewer asks the viewer to close through
 * the service and then kills any matching process still alive, and the finalizer calls it too.
 * Other private routines copy the viewer's settings files to and from the host through RPCClient,
 * look up executables and clear folders.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using VELVOVO.EHRDisplay.Bridge;
using VELVOVO.EHRDisplay.Common;
using VELVOVO.EHRDisplay.Plugin.AbstractViewer.View;
using VELVOVO.EHRDisplay.Plugin.AbstractViewer.ViewModel;

namespace VELVOVO.EHRDisplay.Plugin
{
    public class Controller
    {
        private const string ViewerExeName = "GARRALIN.ImageViewer";

        private ViewerServiceClient _ViewerServiceClient;

        /// <summary>
        /// Builds the client on first use; LaunchViewer sets the field back to null after a failed
        /// call, so the next access builds a fresh client instead of reusing the failed one.
        /// </summary>
        private ViewerServiceClient Client
        {
            get
            {
                if (_ViewerServiceClient == null)
                {
                    _ViewerServiceClient = new ViewerServiceClient();
                }
                return _ViewerServiceClient;
            }
        }

        public event Action<string> StatusEvent;

		public RPCClient RPCClient { get; set; }

		public Controller()
		{
        }

        private void SetStatus(string status)
        {
            if (StatusEvent != null)
                StatusEvent(status);
        }

        /// <summary>
        /// Runs on the finalizer thread when the controller is collected, so CloseViewer can also
        /// run without any explicit call.
        /// </summary>
        ~Controller()
        {
            CloseViewer();
        }

        public bool IsViewerInstalled()
        {
            var viewerExePath = GetViewerExePath();
            return !string.IsNullOrEmpty(viewerExePath) && File.Exists(viewerExePath);
        }

        /// <summary>
        /// Returns null instead of throwing when the file is missing or unreadable; the settings
        /// save path passes that null on unchanged.
        /// </summary>
        private string SafeReadFile(string filePath)
        {
            try
            {
                return File.ReadAllText(filePath);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public bool LaunchViewer()
        {
            string exePath = GetViewerExePath();

            if (string.IsNullOrEmpty(exePath)
                || !File.Exists(exePath))
            {
                SetStatus(string.Format("Invalid Viewer path ({0})...", exePath));
                return false;
            }

            // Each pass makes one connection attempt, with at most five attempts in all; the
            // viewer is started only once, on the first failure.
            var retryCount = 0;
            bool connected = false;
            bool started = false;

            do
            {
                try
                {
                    if (started)
                    {
                        Logger.Write("Connecting to Viewer service...");
                    }
                    // Connect and SetOptions share one try: if SetOptions throws after Connect
                    // succeeded, connected is already true, so the loop stops and the method
                    // returns false without another attempt.
                    Client.Connect();
                    connected = true;
                    Logger.Write("Sending data to Viewer service...");
                    Client.SetOptions(Settings.Instance.Save());
					if (started)
					{
						Logger.Write("Connected to Viewer service");
					}

                    return true;
                }
                catch (Exception)
                {
                    // Only the first failure starts the viewer; later failures just count toward
                    // the five attempts.
                    if (!started)
                    {
                        Logger.Write("Launching Viewer... {0}", exePath);
                        _ViewerServiceClient = null;

                        // Output is redirected so the viewer's lines can be read here, which
                        // requires bypassing the shell.
                        var psi = new ProcessStartInfo()
                        {
                            FileName = exePath,
                            UseShellExecute = false,
                            RedirectStandardError = true,
                            RedirectStandardOutput = true,
                            RedirectStandardInput = true,
                            WorkingDirectory = Path.GetDirectoryName(exePath),
                        };

                        using (var process = System.Diagnostics.Process.Start(psi))
                        {
                            using (ManualResetEvent mreOut = new ManualResetEvent(false))
                            {
                                process.OutputDataReceived += (o, e) =>
                                {
                                    if (e.Data == null || e.Data == "Ready")
                                    {
                                        mreOut.Set();
                                    }
                                };
                                process.BeginOutputReadLine();
                                process.StandardInput.Close();
                                // Blocks until the viewer prints a line exactly equal to Ready or
                                // its output ends (null data: it has exited, for example after a
                                // crash, and the connection attempts below fail); any other line,
                                // even one with trailing spaces, does not release it.
                                mreOut.WaitOne();
                                // No later line, nor the end of the output, reaches the handler
                                // once mreOut is disposed.
                                process.CancelOutputRead();
                                // Releases this process handle only; the viewer itself keeps
                                // running after the using block.
                                process.Close();
                            }
                        }
                        started = true;
                    }
                }

                // Example: the first connect fails, the viewer starts and the count becomes 1; the
                // second pass connects with the new client and returns true.
                retryCount++;

            } while (!connected && retryCount < 5);

            return false;
        }

        private static string GetViewerExePath()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Viewer", "GARRALIN.ImageViewer.exe");
        }

        /// <summary>
        /// Expands environment variables and returns the full path if that file exists. A bare file
        /// name is searched in each PATH entry in order, so tool.exe with PATH dirA;dirB tries
        /// dirA\tool.exe and then dirB\tool.exe. Returns null when nothing matches.
        /// </summary>
        private static string FindExePath(string exe)
        {
            exe = Environment.ExpandEnvironmentVariables(exe);
            if (!File.Exists(exe))
            {
                if (Path.GetDirectoryName(exe) == String.Empty)
                {
                    foreach (string test in (Environment.GetEnvironmentVariable("PATH") ?? "").Split(';'))
                    {
                        string path = test.Trim();
                        if (!String.IsNullOrEmpty(path) && File.Exists(path = Path.Combine(path, exe)))
                            return Path.GetFullPath(path);
                    }
                }
                return null;
            }
            return Path.GetFullPath(exe);
        }

        /// <summary>
        /// Deletes files whose names contain none of the excluded strings and recurses into
        /// subfolders, but keeps the folders themselves; with the exclude list Settings,
        /// CommonSettings.txt stays. An exception silently ends the work in the folder where it
        /// occurred.
        /// </summary>
        private void ClearFolder(string folderName, List<string> excludeFileList)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(folderName);

                foreach (FileInfo fi in dir.GetFiles())
                {
                    if (excludeFileList.Any(fileName => fi.Name.Contains(fileName)) == false)
                    {
                        fi.Delete();
                    }
                }
                foreach (DirectoryInfo di in dir.GetDirectories())
                {
                    ClearFolder(di.FullName, excludeFileList);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Always returns 1, whether or not the call succeeded; a failure is only logged.
        /// </summary>
        public long Display(EHREntityDescriptor Entity)
        {
            try
            {
                Logger.Write("Displaying entity {0}...", Entity.DisplayName);
                Client.Display(Entity);
            }
            catch (Exception ex)
            {
                Logger.Write("Failed to display entity {0}. {1}", Entity.DisplayName, ex.Message);
            }
            return 1;
        }

        /// <summary>
        /// Matches by substring, so any process whose name contains the text counts; an error while
        /// listing processes gives false.
        /// </summary>
        private bool IsProcessExists(string theProcessName)
        {
            try
            {
                Process[] processList = Process.GetProcesses();

                foreach (Process process in processList)
                {
                    if (process.ProcessName.Contains(theProcessName))
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// The service is asked first, and the second check kills whatever matching process is
        /// still running. Reading Client here builds a new client if none exists, and all errors
        /// are swallowed.
        /// </summary>
        public void CloseViewer()
        {
            try
            {
				// Attempt to close Viewer through service...
				if (IsProcessExists(ViewerExeName))
				{
					Client.Close();
				}

				// Attempt to kill Viewer process...
				if (IsProcessExists(ViewerExeName))
				{
					KillProcess(ViewerExeName);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Kills every process whose name contains the text; the first failure silently stops the
        /// rest of the loop.
        /// </summary>
        private void KillProcess(string theName)
        {
            try
            {
                Process[] processList = Process.GetProcesses();

                foreach (Process process in processList)
                {
                    if (process.ProcessName.Contains(theName))
                    {
                        process.Kill();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// With restore set, the three host values are written into the Data folder as files,
        /// skipping any that are null. Otherwise the three files are read back and saved under the
        /// same keys, with null for a missing file. The common label pairs with CommonSettings.txt,
        /// the workstation label plus .Pos with WindowPlacement.txt, and the workstation label with
        /// WorkstationSettings.txt.
        /// </summary>
        private void UpdateViewerSettings(string installDir, bool restore)
        {
            if (RPCClient == null) return;

            if (restore)
            {
                // Create Viewer data path...
                Directory.CreateDirectory(Path.Combine(installDir, "Data"));

                // Restore settings from database...
                string commonSettings = RPCClient.ReadLargeValue(Globals.GetCommonLabel());
                string windowPlacement = RPCClient.ReadLargeValue(Globals.GetWorkstationLabel() + @".Pos");
                string workstationSettings = RPCClient.ReadLargeValue(Globals.GetWorkstationLabel());

                if (commonSettings != null)
                {
                    File.WriteAllText(Path.Combine(installDir, "Data", "CommonSettings.txt"), commonSettings);
                }
                if (windowPlacement != null)
                {
                    File.WriteAllText(Path.Combine(installDir, "Data", "WindowPlacement.txt"), windowPlacement);
                }
                if (workstationSettings != null)
                {
                    File.WriteAllText(Path.Combine(installDir, "Data", "WorkstationSettings.txt"), workstationSettings);
                }
            }
            else
            {
                // Save settings to database...
                string commonSettings = SafeReadFile(Path.Combine(installDir, "Data", "CommonSettings.txt"));
                string windowPlacement = SafeReadFile(Path.Combine(installDir, "Data", "WindowPlacement.txt"));
                string workstationSettings = SafeReadFile(Path.Combine(installDir, "Data", "WorkstationSettings.txt"));

                RPCClient.SaveLargeValue(Globals.GetCommonLabel(), commonSettings);
                RPCClient.SaveLargeValue(Globals.GetWorkstationLabel() + @".Pos", windowPlacement);
                RPCClient.SaveLargeValue(Globals.GetWorkstationLabel(), workstationSettings);
            }
        }
    }
}
