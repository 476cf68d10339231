/*
 * The user32 and kernel32 calls the message listener form makes: registering the clinical event
 * message, finding which process owns a window and reading the text of a global atom.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace VELVOVO.EHRDisplay.Plugin.CPRS
{
    internal static class Win32Api
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern uint RegisterWindowMessage(string lpString);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern uint GlobalGetAtomName(ushort nAtom, StringBuilder lpBuffer, int nSize);
    }
}
