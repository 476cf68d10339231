/*
 * Process-wide logger that passes each formatted message, tagged "STATUS" or "TRACE", to every
 * handler registered through SetAppender. When no handler is registered, messages are dropped.
 */
using System;

namespace VELVOVO.EHRDisplay.Common
{
	public sealed class Logger
	{
		static volatile Logger instance;
		static object syncRoot = new object();

		public static Logger Instance
		{
			get
			{
				if (instance == null)
				{
					lock (syncRoot)
					{
						if (instance == null)
							instance = new Logger();
					}
				}

				return instance;
			}
		}

		private event Action<string, string> appender;

		private Logger()
		{
		}

		private void LogStatus(string text)
		{
			Log(text, "STATUS");
		}

		private void LogTrace(string text)
		{
			Log(text, "TRACE");
		}

		private void Log(string text, string eventName)
		{
			if (this.appender != null)
			{
				this.appender(text, eventName);
			}
		}

		public void SetAppender(Action<string, string> handler)
		{
			// Handlers accumulate with +=, so registering the same handler twice delivers each
			// message to it twice.
			this.appender += handler;
		}

		public static void WriteTrace(string format, params object[] args)
		{
			// string.Format runs even when args is empty, so any literal braces in format must be
			// doubled.
			Instance.LogTrace(string.Format(format, args));
		}

		public static void Write(string format, params object[] args)
		{
			Instance.LogStatus(string.Format(format, args));
		}
	}
}
