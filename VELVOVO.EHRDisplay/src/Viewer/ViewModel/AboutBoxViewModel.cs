/*
 * Exposes the running assembly's file version as display text for an about pane, reading it from
 * the assembly file again on every get.
 */
using System.Diagnostics;
using System.Reflection;

namespace VELVOVO.EHRDisplay.Viewer.ViewModel
{
    class AboutBoxViewModel : PaneViewModel
    {
        #region Properties

        public string Version
        {
            get
            {
                Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                var fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
                return $"Version: {fileVersionInfo.FileVersion}";
            }
        }

        #endregion

        #region Constructors

        public AboutBoxViewModel()
        {
        }

        #endregion
    }
}
