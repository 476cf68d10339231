/*
 * Provides one shared ViewerServiceHost, created on first access. Lazy's default thread-safe mode
 * ensures that concurrent first callers still get a single instance.
 */
using System;
using VELVOVO.EHRDisplay.Bridge.Viewer;
using VELVOVO.EHRDisplay.Common;

namespace VELVOVO.EHRDisplay.Viewer
{
    public class ServiceLocator
    {
        private static readonly Lazy<ViewerServiceHost> _lazyInstance = new Lazy<ViewerServiceHost>(() => new ViewerServiceHost());

        public static ViewerServiceHost ViewerServiceHost
        {
            get { return _lazyInstance.Value; }
        }
    }
}
