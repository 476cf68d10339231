/*
 * Stand-in for the records desktop's running session: the current patient, user, encounter and
 * site taken from the broker's data (session.txt, patients.txt, people.txt, facilities.txt), local
 * events to subscribed sinks, and RPCs passed to the broker stand-in in-process. The desktop host
 * program selects patients and fires events through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Broker;

namespace Desktop
{
	public class Session : CIA_CSS.ICSS_Session, CIA_CSS.CSS_Server
	{
		private static Session current;
		private readonly Dictionary<string, string> parameters = new Dictionary<string, string>();
		private readonly List<KeyValuePair<string, CIA_CSS.ICSS_SessionEvents>> sinks = new List<KeyValuePair<string, CIA_CSS.ICSS_SessionEvents>>();

		/// <summary>The desktop's session, created from the broker's session.txt on first use.</summary>
		public static Session Current
		{
			get { return current ?? (current = new Session()); }
		}

		/// <summary>
		/// Drops the session, so the next use reads the broker's data folder again (a test that
		/// points RpcServer.DataFolder elsewhere calls this first).
		/// </summary>
		public static void Reset()
		{
			current = null;
		}

		/// <summary>
		/// When set (unattended runs), Utility's message boxes are not shown: each text goes to
		/// this function, whose result answers Confirm.
		/// </summary>
		public static Func<string, bool> Reply { get; set; }

		public Patient Patient { get; private set; }
		public User User { get; private set; }
		public Encounter Encounter { get; private set; }
		public Site Site { get; private set; }

		private Session()
		{
			int user = Number(RpcServer.Value("session.txt", "USER"));
			int provider = Number(RpcServer.Value("session.txt", "PROVIDER"));
			int site = Number(RpcServer.Value("session.txt", "SITE"));
			User = new User { Handle = user };
			Site = new Site { Handle = site, LongName = RpcServer.Lookup("facilities.txt", site.ToString(), 1) };
			Encounter = new Encounter(provider > 0 ? provider : user, Number(RpcServer.Value("session.txt", "LOCATION")));
			Patient = new Patient();
			SelectPatient(Number(RpcServer.Value("session.txt", "PATIENT")));
		}

		/// <summary>Makes dfn the current patient (0: none) and drops the encounter's visit.</summary>
		public void SelectPatient(int dfn)
		{
			Patient.Handle = RpcServer.Lookup("patients.txt", dfn.ToString(), 0) == "" ? 0 : dfn;
			Patient.Name = RpcServer.Lookup("patients.txt", dfn.ToString(), 1);
			Patient.DOB = FileMan.ToDate(RpcServer.Lookup("patients.txt", dfn.ToString(), 2));
			Encounter.Handle = 0;
			Encounter.VisitStr = "";
		}

		private static int Number(string s)
		{
			int n;
			return int.TryParse(s, out n) ? n : 0;
		}

		CIA_CSS.ICSS_Session CIA_CSS.CSS_Server.Session
		{
			get { return this; }
		}

		public string this[string Name]
		{
			get { string v; return parameters.TryGetValue(Name, out v) ? v : ""; }
			set { parameters[Name] = value; }
		}

		public DateTime HostDateTime
		{
			get { return DateTime.Now; }
		}

		public string CallRPCText(string RPCName, object Param)
		{
			return string.Join("\r\n", RpcServer.Call(RPCName, Param == null ? new object[0] : new[] { Param }));
		}

		public string CallRPCList(string RPCName, object Param)
		{
			return CallRPCText(RPCName, Param);
		}

		/// <summary>Calls run synchronously, so nothing is outstanding to abort.</summary>
		public void CallRPCAbort(int Handle)
		{
		}

		public void EventSubscribe(string EventType, object Sink)
		{
			sinks.Add(new KeyValuePair<string, CIA_CSS.ICSS_SessionEvents>(EventType, (CIA_CSS.ICSS_SessionEvents)Sink));
		}

		public void EventFireLocal(string EventType, string EventStub)
		{
			foreach (var sink in sinks.Where(s => s.Key == EventType).ToList())
				sink.Value.EventCallback(EventType, EventStub);
		}

		public object FindServiceByProgID(string ProgID)
		{
			return ProgID == "CSS_Patient.Patient" ? Patient : null;
		}
	}

	public class Patient : CSS_Patient.ICSS_Patient
	{
		public int Handle { get; set; }
		public string Name { get; set; }
		public DateTime DOB { get; set; }
	}

	public class User : CSS_User.ICSS_User
	{
		public int Handle { get; set; }
	}

	public class Site
	{
		public int Handle { get; set; }
		public string LongName { get; set; }
	}

	/// <summary>The encounter: its provider and location come from session.txt, a visit once prepared.</summary>
	public class Encounter : CSS_Encounter.ICSS_Encounter
	{
		private readonly int location;
		private string visitStr = "";

		public Encounter(int provider, int location)
		{
			Provider = provider;
			this.location = location;
		}

		public string ProviderName
		{
			get { return RpcServer.Lookup("people.txt", Provider.ToString(), 1); }
		}

		public int Provider { get; private set; }

		/// <summary>Prepared once the encounter has a visit (Handle) or a provider and a location to create one.</summary>
		public bool Prepare(CSS_Encounter.TxOptionFlags SelectionFlag)
		{
			if (Handle == 0 && visitStr == "" && Provider > 0 && location > 0)
				visitStr = location + ";" + FileMan.FromDate(DateTime.Now, true) + ";A";
			return Prepared;
		}

		public bool Prepared
		{
			get { return Handle > 0 || visitStr != ""; }
		}

		/// <summary>"location;FileMan date/time;category" of the prepared visit.</summary>
		public string VisitStr
		{
			get
			{
				if (Handle > 0)
				{
					string[] v = RpcServer.Read("visits.txt").FirstOrDefault(r => r[0] == Handle.ToString());
					if (v != null)
						return RpcServer.F(v, 3) + ";" + RpcServer.F(v, 2) + ";A";
				}
				return visitStr;
			}
			set { visitStr = value ?? ""; }
		}

		public int Handle { get; set; }
	}
}
