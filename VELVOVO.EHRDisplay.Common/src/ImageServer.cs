/*
 * The image share the current images live on. Connect maps the \\server\share part of an image
 * path with the session's image-server credentials (a local path needs no connection), Disconnect
 * drops the share of the last Connect, and DisconnectUNCAccess drops every share still mapped.
 */
using System;

namespace VELVOVO.EHRDisplay.Common
{
	public sealed class ImageServer
	{
		static readonly ImageServer instance = new ImageServer();

		public static ImageServer Instance
		{
			get { return instance; }
		}

		private ImageServer()
		{
		}

		public string UserName { get; set; }

		public string DomainName { get; set; }

		public string EncryptedPassword { get; set; }

		public Action<string> LogEvent;

		readonly UNCAccessMgr uncAccessMgr = new UNCAccessMgr();
		string currentShare;

		public bool Connect(string path)
		{
			if (string.IsNullOrEmpty(path) || !path.StartsWith(@"\\"))
				return false;

			// \\server\share\folder\file gives \\server\share
			string[] parts = path.Substring(2).Split('\\');
			if (parts.Length < 2)
				return false;
			string share = @"\\" + parts[0] + @"\" + parts[1];

			lock (uncAccessMgr)
			{
				currentShare = share;
				if (uncAccessMgr.HasUNCPath(share))
					return true;
				bool connected = uncAccessMgr.Add(share, UserName, DomainName, EncryptedPassword);
				Log(string.Format(connected ? "Connected to {0}" : "Could not connect to {0}", share));
				return connected;
			}
		}

		public void Disconnect()
		{
			lock (uncAccessMgr)
			{
				if (currentShare == null)
					return;
				uncAccessMgr.Disconnect(currentShare);
				currentShare = null;
			}
		}

		public void DisconnectUNCAccess()
		{
			lock (uncAccessMgr)
			{
				uncAccessMgr.DisconnectAll();
				currentShare = null;
			}
		}

		void Log(string message)
		{
			if (LogEvent != null)
				LogEvent(message);
		}
	}
}
