/*
 * Saves and restores a window's position as XML by passing the Win32 WINDOWPLACEMENT structure
 * through user32 GetWindowPlacement and SetWindowPlacement. GetPlacement reads the structure for a
 * handle and serializes it to a UTF-8 string. SetPlacement deserializes such a string, resets its
 * header fields and applies it. The Window extension overloads resolve a WPF window's handle
 * first.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Interop;
using System.Xml;
using System.Xml.Serialization;

namespace VELVOVO.EHRDisplay.Viewer
{
	/// <summary>
	/// RECT structure required by WINDOWPLACEMENT structure.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential)]
	public struct RECT
	{
		/// <summary>Left.</summary>
		public int Left;
		/// <summary>Top.</summary>
		public int Top;
		/// <summary>Right.</summary>
		public int Right;
		/// <summary>Bottom.</summary>
		public int Bottom;
		/// <summary>
		/// RECT structure required by WINDOWPLACEMENT structure.
		/// </summary>
		public RECT(int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}
	}
	/// <summary>
	/// POINT aka POINTAPI aka BOINT.
	/// </summary>
	[Serializable]
	public struct POINT
	{
		/// <summary>
		/// x coordinate of point.
		/// </summary>
		public int X;
		/// <summary>
		/// y coordinate of point.
		/// </summary>
		public int Y;
		/// <summary>
		/// Construct a point of coordinates (x,y).
		/// </summary>
		public POINT(int x, int y)
		{
			X = x;
			Y = y;
		}
	}

	/// <summary>
	/// Save window position in XML format.
	/// Restore window position from XML.
	/// </summary>
	public static class WindowPlacement
	{
		/// <summary>
		/// Win32 show states used to turn a saved minimized state into a normal one.
		/// </summary>
		private const int SW_SHOWNORMAL = 1;
		private const int SW_SHOWMINIMIZED = 2;

		/// <summary>
		/// One encoding and one serializer are shared by both directions, so a string written by
		/// GetPlacement decodes the same way in SetPlacement.
		/// </summary>
		private static System.Text.Encoding encoding = new System.Text.UTF8Encoding();
		private static XmlSerializer serializer = new XmlSerializer(typeof(WINDOWPLACEMENT));

		[DllImport("user32.dll", EntryPoint = "SetWindowPlacement")]
		static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref WINDOWPLACEMENT lpwndpl);

		[DllImport("user32.dll", EntryPoint = "GetWindowPlacement")]
		static extern bool GetWindowPlacement(IntPtr hWnd, out WINDOWPLACEMENT lpwndpl);

		/// <summary>
		/// Set window placement from a serialized string.
		/// </summary>
		/// <param name="windowHandle">Window handle.</param>
		/// <param name="placementXml">Placement in serialized string format.</param>
		public static void SetPlacement(IntPtr windowHandle, string placementXml)
		{
			// A null or empty string leaves the window where it is.
			if (string.IsNullOrEmpty(placementXml))
			{
				return;
			}

			WINDOWPLACEMENT placement;
			byte[] xmlBytes = encoding.GetBytes(placementXml);

			// XmlSerializer reports malformed XML as an InvalidOperationException, which is the
			// only exception caught below.
			try
			{
				using (MemoryStream memoryStream = new MemoryStream(xmlBytes))
				{
					placement = (WINDOWPLACEMENT)serializer.Deserialize(memoryStream);
				}

				// length is recomputed from the structure's size rather than taken from the XML,
				// and flags is cleared before the structure is applied.
				placement.length = Marshal.SizeOf(typeof(WINDOWPLACEMENT));
				placement.flags = 0;
				// A window saved while minimized would reopen minimized, so showCmd 2 becomes 1
				// and any other value is kept as saved.
				placement.showCmd = (placement.showCmd == SW_SHOWMINIMIZED ? SW_SHOWNORMAL : placement.showCmd);
				SetWindowPlacement(windowHandle, ref placement);
			}
			catch (InvalidOperationException)
			{
				// Parsing placement XML failed. Fail silently.
			}
		}

		/// <summary>
		/// Retrieve the current placement of a window.
		/// </summary>
		public static string GetPlacement(IntPtr windowHandle)
		{
			WINDOWPLACEMENT placement;
			placement = new WINDOWPLACEMENT();
			GetWindowPlacement(windowHandle, out placement);

			using (MemoryStream memoryStream = new MemoryStream())
			{
				using (System.Xml.XmlTextWriter xmlTextWriter = new System.Xml.XmlTextWriter(memoryStream, Encoding.UTF8))
				{
					serializer.Serialize(xmlTextWriter, placement);
					// The bytes are decoded with the same UTF-8 encoding that SetPlacement uses to
					// turn the string back into bytes.
					byte[] xmlBytes = memoryStream.ToArray();
					return encoding.GetString(xmlBytes);
				}
			}
		}

		public static void SetPlacement(this Window window, string placementXml) 
		{
			// WindowInteropHelper gives a valid handle only after the native window exists, as it
			// does in the Loaded and Closing handlers.
			SetPlacement(new WindowInteropHelper(window).Handle, placementXml);
		}

		public static string GetPlacement(this Window window) 
		{
			return GetPlacement(new WindowInteropHelper(window).Handle);
		}
	}
}
