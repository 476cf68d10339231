/*
 * The viewer program's start. Main reads the ini flags (GlobalVars), opens the log file when
 * logging is enabled, creates the main window and wires the viewer service that ServiceLocator
 * holds: Display shows the entity (EntityViewMessage), SetOptions reads the settings text,
 * Close closes the main window, and the main window's bookmarks go back to the clients as XML
 * text (the service contract carries no bookmark type). It then starts the service, writes "Ready"
 * on standard output (the plug-in waits for that line), runs until the main window closes and
 * stops the service.
 */
using System;
using System.Windows;
using VELVOVO.EHRDisplay.Common;
using VELVOVO.EHRDisplay.Viewer.Message;
using VELVOVO.EHRDisplay.Viewer.View;

namespace VELVOVO.EHRDisplay.Viewer
{
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            GlobalVars.Read();
            if (GlobalVars.EnableLog)
            {
                FileLogger.FilePath = GlobalVars.GetDataPath("GARRALIN.ImageViewer.log");
            }

            var app = new App();
            var mainWindow = new MainWindow();

            var service = ServiceLocator.ViewerServiceHost;
            service.DisplayEvent += (entity) => EntityViewMessage.Send(entity);
            service.SetOptionsEvent += (options) => Settings.Instance.Read(options);
            // Service events arrive on thread-pool threads; the window is closed on its own thread.
            service.CloseEvent += (flag) => mainWindow.Dispatcher.BeginInvoke((Action)(() => mainWindow.Close()));
            mainWindow.BookmarkCreatedEvent += (bookmark) => service.BookmarkCreated(Serializer.SerializeObject(bookmark));
            service.StartService();

            Console.WriteLine("Ready");
            FileLogger.Write("Viewer ready");

            app.Run(mainWindow);
            service.StopService();
        }
    }
}
