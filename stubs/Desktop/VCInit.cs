/*
 * Stand-in for the records desktop's client library (MSC.VC.Common): VCInit hands out the
 * desktop's session objects and passes RPCs to the broker stand-in; MFunctions, DateFunctions and
 * Utility are its string, FileMan date and message-box helpers, with the members RenbeLia calls.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using Broker;

namespace MSC.VC.Common
{
	public static class VCInit
	{
		public static CSS_Patient.ICSS_Patient VCPatient()
		{
			return Desktop.Session.Current.Patient;
		}

		public static CIA_CSS.ICSS_Session VCSession()
		{
			return Desktop.Session.Current;
		}

		public static CSS_Encounter.ICSS_Encounter VCEncounter()
		{
			return Desktop.Session.Current.Encounter;
		}

		public static CSS_User.ICSS_User VCUser()
		{
			return Desktop.Session.Current.User;
		}

		public static Desktop.Site VCSite()
		{
			return Desktop.Session.Current.Site;
		}

		/// <summary>Calls an RPC and adds its reply lines to Data.</summary>
		public static void CallRPCList(string RPCName, IList Data, params object[] Params)
		{
			foreach (string line in RpcServer.Call(RPCName, Params))
				Data.Add(line);
		}

		/// <summary>Calls an RPC and returns its reply lines joined with CRLF.</summary>
		public static string CallRPCStr(string RPCName, params object[] Params)
		{
			return string.Join("\r\n", RpcServer.Call(RPCName, Params));
		}

		/// <summary>Shows text in the desktop's status bar (a local STATUS event).</summary>
		public static void StatusText(string Text)
		{
			Desktop.Session.Current.EventFireLocal("STATUS", Text);
		}

		/// <summary>Releases the session objects; the desktop process keeps its own.</summary>
		public static void ReleaseAll()
		{
		}
	}

	public static class MFunctions
	{
		/// <summary>The M piece delimiter.</summary>
		public const string U = "^";

		/// <summary>Piece n (1-based) of s split at delim, or "".</summary>
		public static string Piece(string s, string delim, int n)
		{
			string[] parts = (s ?? "").Split(new[] { delim }, StringSplitOptions.None);
			return n >= 1 && n <= parts.Length ? parts[n - 1] : "";
		}

		/// <summary>Replaces pieces first to last of s with value, adding empty pieces as needed.</summary>
		public static void SetPiece(ref string s, string delim, string value, int first, int last)
		{
			var parts = new System.Collections.Generic.List<string>((s ?? "").Split(new[] { delim }, StringSplitOptions.None));
			while (parts.Count < last)
				parts.Add("");
			parts.RemoveRange(first - 1, last - first + 1);
			parts.Insert(first - 1, value);
			s = string.Join(delim, parts);
		}
	}

	public static class DateFunctions
	{
		/// <summary>FileMan date and time "YYYMMDD.HHMMSS"; "0.0" for no date (MinValue).</summary>
		public static string DateToFMDateStr(DateTime Date)
		{
			if (Date == DateTime.MinValue)
				return "0.0";
			string fm = FileMan.FromDate(Date, true);
			return fm.Contains(".") ? fm : fm + ".0";
		}

		public static DateTime FMDateStrToDate(string FMDate)
		{
			return FileMan.ToDate(FMDate);
		}

		/// <summary>A FileMan date formatted with format, or "" when empty.</summary>
		public static string FormatFMDateTimeStr(string Format, string FMDate)
		{
			DateTime d = FileMan.ToDate(FMDate);
			return d == DateTime.MinValue ? "" : d.ToString(Format, CultureInfo.InvariantCulture);
		}

		public static bool IsDate(string Value)
		{
			DateTime d;
			return DateTime.TryParse(Value, out d);
		}
	}

	public static class Utility
	{
		public static void ShowWarning(string Text, string Caption = "Warning")
		{
			Show(Text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public static void ShowInfo(string Text, string Caption = "Information")
		{
			Show(Text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static void ShowError(string Text, string Caption = "Error")
		{
			Show(Text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static bool Confirm(string Text, string Caption = "Confirm")
		{
			return Show(Text, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		/// <summary>Adds Text to Buffer on a new line.</summary>
		public static void AppendText(ref string Buffer, string Text)
		{
			Buffer = string.IsNullOrEmpty(Buffer) ? Text : Buffer + Environment.NewLine + Text;
		}

		/// <summary>A message box, or Desktop.Session.Reply when set; true for Yes.</summary>
		private static bool Show(string Text, string Caption, MessageBoxButtons Buttons, MessageBoxIcon Icon)
		{
			if (Desktop.Session.Reply != null)
				return Desktop.Session.Reply(Text);
			return MessageBox.Show(Text, Caption, Buttons, Icon) == DialogResult.Yes;
		}
	}
}
