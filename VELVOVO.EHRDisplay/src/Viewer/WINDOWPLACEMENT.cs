/*
 * The Win32 WINDOWPLACEMENT structure that WindowPlacement passes to user32 and serializes as XML:
 * the structure's size, flags, show state and the minimized, maximized and normal positions.
 */
using System;
using System.Runtime.InteropServices;

namespace VELVOVO.EHRDisplay.Viewer
{
	/// <summary>
	/// Stores the position, size, and state of a window.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential)]
	public struct WINDOWPLACEMENT
	{
		public int length;
		public int flags;
		public int showCmd;
		public POINT minPosition;
		public POINT maxPosition;
		public RECT normalPosition;
	}
}
