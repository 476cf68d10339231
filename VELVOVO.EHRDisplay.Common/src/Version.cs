/*
 * Holds process-wide viewer version settings in one lazily created instance that every caller
 * shares and may change.
 */
using VELVOVO.EHRDisplay.Common;

namespace VELVOVO.EHRDisplay.Common
{
    /// <summary>
    /// Singleton
    /// </summary>
    public sealed class Version
    {
        /// <summary>
        /// volatile together with the double null check under syncRoot ensures only one instance is
        /// created when threads race on first access.
        /// </summary>
        static volatile Version instance;
        static object syncRoot = new object();

        public string PluginVersion { get; set; }
        public bool ForceViewerInstall { get; set; }
        public bool CheckViewerVersion { get; set; }

        /// <summary>
        /// CheckViewerVersion starts true, ForceViewerInstall starts false and PluginVersion starts
        /// null.
        /// </summary>
        private Version()
        {
            //Default
            CheckViewerVersion = true;
        }

        public static Version Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new Version();
                        }
                    }
                }

                return instance;
            }
        }
    }
}
