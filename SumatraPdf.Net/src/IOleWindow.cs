/*
 * The OLE IOleWindow interface: an object that can hand out its window handle. DocumentViewer
 * implements it so the layout picker can find the window to open over.
 */
using System;
using System.Runtime.InteropServices;

namespace SumatraPdf.Net
{
    [ComImport]
    [Guid("00000114-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOleWindow
    {
        void GetWindow(out IntPtr phwnd);

        void ContextSensitiveHelp([MarshalAs(UnmanagedType.Bool)] bool fEnterMode);
    }
}
