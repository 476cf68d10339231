/*
 * Stand-in for the records desktop program, doing the host's part for an ActiveForm and no more:
 * takes the patient, user, encounter and site from the broker's data (Desktop.Session), creates
 * the control whose ProgId is "RenbeLia.DevicesForm" by reflection (no COM here), shows it in a
 * window, and fires REFRESH (menu Refresh), Pending then Committed or Canceled (menu Patient, and
 * Pending on close) as the desktop does. Status events show in the status bar.
 *
 * Usage: DesktopHost.exe [assembly or folder holding the form] [--data broker-data-folder]
 * (default: the .dll files beside this program; the data folder may also come from BROKER_DATA).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Broker;

namespace Desktop.Host
{
	public class DesktopHost : Form, CIA_CSS.ICSS_SessionEvents
	{
		private const string ProgId = "RenbeLia.DevicesForm";
		private readonly ToolStripStatusLabel status = new ToolStripStatusLabel();
		private readonly Control activeForm;

		[STAThread]
		public static void Main(string[] args)
		{
			string path = AppDomain.CurrentDomain.BaseDirectory;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--data" && i + 1 < args.Length)
					RpcServer.DataFolder = args[++i];
				else
					path = args[i];
			}
			Application.EnableVisualStyles();
			Application.Run(new DesktopHost(path));
		}

		public DesktopHost(string path)
		{
			Session session = Session.Current;
			Width = 1000;
			Height = 700;
			MenuStrip menu = new MenuStrip();
			ToolStripMenuItem patients = new ToolStripMenuItem("&Patient");
			foreach (string[] p in RpcServer.Read("patients.txt"))
			{
				int dfn = int.Parse(p[0]);
				patients.DropDownItems.Add(p[1], null, (s, e) => ChangePatient(dfn));
			}
			menu.Items.Add(patients);
			menu.Items.Add(new ToolStripMenuItem("&Refresh", null, (s, e) => session.EventFireLocal("REFRESH", "")));
			StatusStrip bar = new StatusStrip();
			bar.Items.Add(status);
			session.EventSubscribe("STATUS", this);
			try
			{
				activeForm = (Control)Activator.CreateInstance(FindActiveForm(path));
				activeForm.Dock = DockStyle.Fill;
				Controls.Add(activeForm);
			}
			catch (Exception ex)
			{
				Exception inner = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
				Controls.Add(new Label { Dock = DockStyle.Fill, Text = ProgId + " could not be created: " + inner });
			}
			Controls.Add(bar);
			Controls.Add(menu);
			MainMenuStrip = menu;
			UpdateCaption();
		}

		/// <summary>The public class marked [ProgId("RenbeLia.DevicesForm")] in the assembly, or in the .dll files of the folder, given.</summary>
		private static Type FindActiveForm(string path)
		{
			IEnumerable<string> files = Directory.Exists(path) ? Directory.GetFiles(path, "*.dll") : new[] { path };
			// The form's own dependencies are taken from its folder, as the desktop does for a registered control.
			string folder = Directory.Exists(path) ? path : Path.GetDirectoryName(Path.GetFullPath(path));
			AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
			{
				string file = Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll");
				return File.Exists(file) ? Assembly.LoadFrom(file) : null;
			};
			foreach (string file in files)
			{
				Type[] types;
				try
				{
					types = Assembly.LoadFrom(file).GetTypes();
				}
				catch (ReflectionTypeLoadException ex)
				{
					types = ex.Types.Where(t => t != null).ToArray();
				}
				catch (BadImageFormatException)
				{
					continue;
				}
				Type found = types.FirstOrDefault(t => t.GetCustomAttributes(typeof(ProgIdAttribute), false)
					.Cast<ProgIdAttribute>().Any(a => a.Value == ProgId));
				if (found != null)
					return found;
			}
			throw new TypeLoadException("No class with ProgId " + ProgId + " in " + path);
		}

		/// <summary>Asks the form's Pending (MayLeavePatient), then selects the patient and calls Committed.</summary>
		private void ChangePatient(int dfn)
		{
			if (!MayLeavePatient())
				return;
			Session.Current.SelectPatient(dfn);
			UpdateCaption();
			CSS_Patient.ICSS_PatientEvents sink = activeForm as CSS_Patient.ICSS_PatientEvents;
			if (sink != null)
				sink.Committed();
		}

		/// <summary>A reason from the form's Pending is shown; declining calls Canceled.</summary>
		private bool MayLeavePatient()
		{
			CSS_Patient.ICSS_PatientEvents sink = activeForm as CSS_Patient.ICSS_PatientEvents;
			string reason = sink == null ? "" : sink.Pending(false);
			if (reason != "" && MessageBox.Show(reason + Environment.NewLine + "Continue anyway?", "Records Desktop",
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
			{
				sink.Canceled();
				return false;
			}
			return true;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			e.Cancel = !MayLeavePatient();
			base.OnFormClosing(e);
		}

		private void UpdateCaption()
		{
			Session s = Session.Current;
			Text = "Records Desktop - " + (s.Patient.Handle > 0 ? s.Patient.Name : "No patient") + " - "
				+ RpcServer.Lookup("people.txt", s.User.Handle.ToString(), 1) + " - " + s.Site.LongName;
		}

		public void EventCallback(string EventType, string EventStub)
		{
			status.Text = EventStub;
		}

		public void RPCCallback(int Handle, string Data)
		{
		}

		public void RPCCallbackError(int Handle, int ErrorCode, string ErrorText)
		{
		}
	}
}
