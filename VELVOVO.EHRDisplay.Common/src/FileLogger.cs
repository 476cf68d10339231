/*
 * Appends time-stamped lines to the log file the program names in FilePath; while FilePath is
 * null nothing is written. Lines from several threads are written one at a time.
 */
using System;
using System.IO;

namespace VELVOVO.EHRDisplay.Common
{
	public static class FileLogger
	{
		static readonly object syncRoot = new object();

		public static string FilePath { get; set; }

		public static void Write(string format, params object[] args)
		{
			if (FilePath == null)
				return;

			string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}{2}", DateTime.Now, args.Length > 0 ? string.Format(format, args) : format, Environment.NewLine);
			lock (syncRoot)
			{
				File.AppendAllText(FilePath, line);
			}
		}
	}
}
