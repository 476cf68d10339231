/*
 * Stand-in for the RPC server behind the records desktop: a small working replacement, reached
 * in-process from the desktop stand-in, that answers each remote procedure RenbeLia calls from a
 * data folder it reads and writes. Every reply is computed from the data files, so a saved,
 * updated or inactivated implant shows in the next list.
 *
 * Data folder (environment variable BROKER_DATA, else RpcServer.DataFolder, else "Data" beside
 * this assembly). Text files hold one record a line, fields separated by "^":
 *   session.txt       KEY^VALUE: PATIENT, USER, PROVIDER, SITE, LOCATION (the desktop's context)
 *   parameters.txt    NAME^VALUE                                   (CIAVMRPC GETPAR)
 *   patients.txt      DFN^Name^DOB (FileMan)^Sex^HRN
 *   people.txt        IEN^Name^Title                               (file 200)
 *   facilities.txt    IEN^Name^Code^Address1^City^State^Zip       (file 9999999.06)
 *   locations.txt     IEN^Name                                     (clinics of visits)
 *   visits.txt        IEN^DFN^FileMan date/time^LocationIEN        (grows on SAVE)
 *   categories.txt    IEN^Name^DTS subset
 *   bodylocations.txt CategoryIEN^DTCode^SCTCode^DescText^EasyText
 *   snomed.txt        DTCode^SCTCode^DescText^EasyText             (SNOMED body-site search)
 *   problems.txt      DFN^IEN^Name^ICD code^SNOMED concept^Onset
 *   cpt.txt           IEN^Code^Description^M (medical) or S (surgical)
 *   icd.txt           IEN^Code^Description
 *   implants.xml      <ImplantEntries> of <ImplantEntry> elements in the form BEHOIMP PTDEVLST
 *                     returns (written by SAVE, UPDATE and UPTSTS)
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Broker
{
	public static class RpcServer
	{
		private const string U = "^";
		private static readonly object sync = new object();
		private static string dataFolder;

		/// <summary>Folder of the data files; BROKER_DATA wins over this setting.</summary>
		public static string DataFolder
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("BROKER_DATA");
				if (!string.IsNullOrEmpty(env))
					return env;
				return dataFolder ?? Path.Combine(Path.GetDirectoryName(typeof(RpcServer).Assembly.Location), "Data");
			}
			set { dataFolder = value; }
		}

		/// <summary>
		/// Runs one remote procedure and returns its reply lines. Each parameter is a value (string,
		/// number) or a list of lines (string[] or another IEnumerable).
		/// </summary>
		public static List<string> Call(string rpcName, params object[] parameters)
		{
			parameters = parameters ?? new object[0];
			lock (sync)
			{
				switch (rpcName)
				{
					case "CIAVMRPC GETPAR":
						return One(Value("parameters.txt", Param(parameters, 0)));
					case "BEHOIMP GETCATGY":
						return Read("categories.txt").Select(r => string.Join(U, r)).ToList();
					case "BEHOIMP GETBLOCS":
						return Read("bodylocations.txt").Where(r => r[0] == Param(parameters, 0))
							.Select(r => string.Join(U, r.Skip(1))).ToList();
					case "BEHOIMP PTPROB":
						return Read("problems.txt").Where(r => r[0] == Param(parameters, 0))
							.Select(r => string.Join(U, r.Skip(1))).ToList();
					case "BEHOIMP PTDEVLST":
						return PatientDeviceList(Param(parameters, 0));
					case "BEHOIMP UPTSTS":
						return One(UpdateStatus(Param(parameters, 0), Param(parameters, 1), Param(parameters, 2)));
					case "BEHOIMP SAVE":
						return One(Store(null, Lines(parameters, 0)));
					case "BEHOIMP UPDATE":
						return One(Store(Param(parameters, 0), Lines(parameters, 1)));
					case "BGOVCPT CPTLKUP":
						return CptLookup(Param(parameters, 0));
					case "BGOVPRC LOOKUP":
						string text = Param(parameters, 0).ToUpperInvariant();
						return Read("icd.txt").Where(r => F(r, 1).ToUpperInvariant().StartsWith(text)
								|| F(r, 2).ToUpperInvariant().Contains(text))
							.Select(r => F(r, 0) + U + F(r, 1) + U + F(r, 2)).ToList();
					case "BEHOIMP LOOKUP":
						return FileLookup(Param(parameters, 0));
					case "BEHOIMP SNOMED":
						string[] words = Param(parameters, 0).ToUpperInvariant().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
						return Read("snomed.txt").Where(r => words.All(w => (F(r, 2) + " " + F(r, 3)).ToUpperInvariant().Contains(w)))
							.Select(r => string.Join(U, r)).ToList();
					default:
						throw new InvalidOperationException("Remote procedure '" + rpcName + "' doesn't exist on the server.");
				}
			}
		}

		#region Data files

		/// <summary>Reads a data file's records split at "^"; a missing file has none.</summary>
		public static List<string[]> Read(string file)
		{
			string path = Path.Combine(DataFolder, file);
			if (!File.Exists(path))
				return new List<string[]>();
			return File.ReadAllLines(path).Where(l => l.Trim().Length > 0).Select(l => l.Split('^')).ToList();
		}

		/// <summary>Field n (0-based) of a record, or "" past its end.</summary>
		public static string F(string[] record, int n)
		{
			return n < record.Length ? record[n] : "";
		}

		/// <summary>Field n of the first record of file whose first field is key, or "".</summary>
		public static string Lookup(string file, string key, int n)
		{
			string[] r = Read(file).FirstOrDefault(x => x[0] == key);
			return r == null ? "" : F(r, n);
		}

		/// <summary>Value of a KEY^VALUE file's key, or "".</summary>
		public static string Value(string file, string key)
		{
			return Lookup(file, key, 1);
		}

		private static void Append(string file, string record)
		{
			File.AppendAllText(Path.Combine(DataFolder, file), record + Environment.NewLine);
		}

		private static List<string> One(string line)
		{
			return new List<string> { line };
		}

		private static string Param(object[] p, int i)
		{
			return i < p.Length && p[i] != null ? Convert.ToString(p[i], CultureInfo.InvariantCulture) : "";
		}

		private static IEnumerable<string> Lines(object[] p, int i)
		{
			if (i < p.Length && p[i] is IEnumerable list && !(p[i] is string))
				return list.Cast<object>().Select(o => Convert.ToString(o));
			return Param(p, i).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
		}

		#endregion

		#region Look-ups

		/// <summary>
		/// BGOVCPT CPTLKUP: "text^lexicon^^no medical^no surgical^...". Lexicon 1 searches the
		/// descriptions for the text, 0 also matches a code that starts with it. Replies
		/// "Description^IEN^Code".
		/// </summary>
		private static List<string> CptLookup(string param)
		{
			string[] p = param.Split('^');
			string text = F(p, 0).ToUpperInvariant();
			bool lexicon = F(p, 1) == "1";
			bool noMedical = F(p, 3) == "1", noSurgical = F(p, 4) == "1";
			return Read("cpt.txt")
				.Where(r => F(r, 2).ToUpperInvariant().Contains(text) || (!lexicon && F(r, 1).ToUpperInvariant().StartsWith(text)))
				.Where(r => !(noMedical && F(r, 3) == "M") && !(noSurgical && F(r, 3) == "S"))
				.Select(r => F(r, 2) + U + F(r, 0) + U + F(r, 1)).ToList();
		}

		/// <summary>
		/// BEHOIMP LOOKUP: "file^text^...". File 200 searches people, 9999999.06 facilities, by names
		/// starting with the text. Replies "IEN^Name^Desc" (title or facility code).
		/// </summary>
		private static List<string> FileLookup(string spec)
		{
			string[] p = spec.Split('^');
			string file = F(p, 0) == "200" ? "people.txt" : F(p, 0) == "9999999.06" ? "facilities.txt" : null;
			if (file == null)
				return new List<string>();
			return Read(file).Where(r => F(r, 1).StartsWith(F(p, 1), StringComparison.OrdinalIgnoreCase))
				.Select(r => F(r, 0) + U + F(r, 1) + U + F(r, 2)).ToList();
		}

		#endregion

		#region Implants

		private static string ImplantsPath
		{
			get { return Path.Combine(DataFolder, "implants.xml"); }
		}

		private static XElement LoadImplants()
		{
			return File.Exists(ImplantsPath) ? XElement.Load(ImplantsPath) : new XElement("ImplantEntries");
		}

		/// <summary>BEHOIMP PTDEVLST: the patient's implants, active and inactive, as XML lines.</summary>
		private static List<string> PatientDeviceList(string dfn)
		{
			string user = Value("session.txt", "USER");
			XElement root = new XElement("ImplantEntries",
				new XElement("ExtractInfo",
					new XElement("PatientName", Lookup("patients.txt", dfn, 1)),
					new XElement("PatientHRN", Lookup("patients.txt", dfn, 4)),
					new XElement("Requestor", Lookup("people.txt", user, 1)),
					new XElement("RequestLocation", Lookup("facilities.txt", Value("session.txt", "SITE"), 1)),
					new XElement("RequestDate", DateTime.Now.ToString("MM/dd/yyyy HH:mm", CultureInfo.InvariantCulture))),
				LoadImplants().Elements("ImplantEntry").Where(e => (string)e.Element("Patient").Element("DFN") == dfn));
			return root.ToString().Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).ToList();
		}

		/// <summary>
		/// BEHOIMP UPTSTS: status "I" sets the entry inactive with reason R (removed), X (expired) or
		/// E (entered in error). Replies "1", or "0^reason".
		/// </summary>
		private static string UpdateStatus(string ien, string status, string reason)
		{
			XElement all = LoadImplants();
			XElement entry = all.Elements("ImplantEntry").FirstOrDefault(e => (string)e.Element("IEN") == ien);
			if (entry == null)
				return "0^Implant entry " + ien + " not found";
			string text = reason == "R" ? "Removed" : reason == "X" ? "Expired" : reason == "E" ? "Entered in Error" : null;
			if (status != "I" || text == null)
				return "0^Invalid status " + status + U + reason;
			string now = FileMan.FromDate(DateTime.Now, true);
			entry.SetElementValue("Status", "Inactive");
			entry.SetElementValue("InactiveInfo", now + U + text + U + reason + U + Lookup("people.txt", Value("session.txt", "USER"), 1));
			if (reason == "R")
				Put(entry, "RemovedDate", FMPair(now));
			all.Save(ImplantsPath);
			return "1";
		}

		/// <summary>
		/// BEHOIMP SAVE (ien null) and BEHOIMP UPDATE: reads the implant entry the form serialized
		/// and stores it in list form, names looked up from the data. Replies "1", or "0^reason".
		/// </summary>
		private static string Store(string ien, IEnumerable<string> xmlLines)
		{
			XElement input;
			try
			{
				input = XElement.Parse(string.Join("\r\n", xmlLines));
			}
			catch (Exception ex)
			{
				return "0^" + ex.Message;
			}
			Func<string, string> In = name => (string)input.Elements().FirstOrDefault(e => e.Name.LocalName == name) ?? "";
			XElement all = LoadImplants();
			XElement entry;
			string user = Value("session.txt", "USER");
			if (ien == null)
			{
				ien = (all.Elements("ImplantEntry").Select(e => (int)e.Element("IEN")).DefaultIfEmpty(0).Max() + 1).ToString();
				entry = new XElement("ImplantEntry", new XElement("IEN", ien));
				foreach (string name in new[] { "Category", "Patient", "Visit", "EnteredBy", "EnteredDate", "ImplantDate", "ImplantedBy",
						"Status", "Procedure", "AssocProblem", "BodySite", "EntryMethod", "Facility", "Description", "Comments", "Devices" })
					entry.Add(new XElement(name));
				entry.SetElementValue("Status", "Active");
				Put(entry, "EnteredBy", new XElement("IEN", user), new XElement("Name", Lookup("people.txt", user, 1)));
				Put(entry, "EnteredDate", FMPair(FileMan.FromDate(DateTime.Now, true)));
				all.Add(entry);
			}
			else
			{
				entry = all.Elements("ImplantEntry").FirstOrDefault(e => (string)e.Element("IEN") == ien);
				if (entry == null)
					return "0^Implant entry " + ien + " not found";
			}
			string dfn = In("PatientDFN");
			if (Lookup("patients.txt", dfn, 0) == "")
				return "0^Unknown patient " + dfn;
			Put(entry, "Patient", new XElement("DFN", dfn), new XElement("Name", Lookup("patients.txt", dfn, 1)));
			Put(entry, "Category", new XElement("IEN", In("Category")), new XElement("Name", Lookup("categories.txt", In("Category"), 1)));
			string visit = In("VisitIEN");
			if (In("VisitStr") != "")
				visit = FindOrAddVisit(dfn, In("VisitStr"));
			if (visit != "" || (string)entry.Element("Visit").Element("IEN") == null)
			{
				string fm = Lookup("visits.txt", visit, 2);
				Put(entry, "Visit", new XElement("IEN", visit == "" ? "0" : visit), FMPair(fm));
			}
			if (In("EntryMethod") != "")
				entry.SetElementValue("EntryMethod", In("EntryMethod"));
			string problem = In("AssociatedProblem");
			Put(entry, "AssocProblem", new XElement("IEN", problem == "" ? "0" : problem),
				new XElement("Name", F(Read("problems.txt").FirstOrDefault(r => r[0] == dfn && F(r, 1) == problem) ?? new string[0], 2)));
			string[] site = In("BodyLocation").Split('^');
			Put(entry, "BodySite", new XElement("SCTCode", F(site, 1)), new XElement("DTCode", F(site, 0)),
				new XElement("DescText", F(site, 2)), new XElement("EasyText", F(site, 3)));
			entry.SetElementValue("Description", In("Description"));
			if (In("Comment") != "")
				entry.Element("Comments").Add(new XElement("Comment", In("Comment")));
			Put(entry, "ImplantDate", FMPair(In("ImplantDate")));
			string[] fac = Pointer(In("ImplantFacility"));
			Put(entry, "Facility", new XElement("IEN", fac[0]), new XElement("Name", fac[1]), new XElement("Address1", Lookup("facilities.txt", fac[0], 3)),
				new XElement("City", Lookup("facilities.txt", fac[0], 4)), new XElement("Zip", Lookup("facilities.txt", fac[0], 6)));
			string[] by = Pointer(In("ImplantedByValue"));
			Put(entry, "ImplantedBy", new XElement("IEN", by[0]), new XElement("Name", by[1]));
			string[] proc = In("Procedure").Split('|');
			string procDesc = F(proc, 0) == "ICD" ? F(Read("icd.txt").FirstOrDefault(r => F(r, 1) == F(proc, 1)) ?? new string[0], 2)
				: F(Read("cpt.txt").FirstOrDefault(r => F(r, 1) == F(proc, 1)) ?? new string[0], 2);
			Put(entry, "Procedure", new XElement("Desc", procDesc), new XElement("Code", F(proc, 1)), new XElement("CodeSet", F(proc, 0)));
			StoreDevices(entry, input, by);
			all.Save(ImplantsPath);
			return "1";
		}

		/// <summary>
		/// Replaces the entry's devices with the sent ones, keeping each device's IEN; a device
		/// without its own implanter gets the entry's.
		/// </summary>
		private static void StoreDevices(XElement entry, XElement input, string[] implantedBy)
		{
			XElement sent = input.Elements().FirstOrDefault(e => e.Name.LocalName == "Devices");
			List<XElement> devices = new List<XElement>();
			int next = entry.Element("Devices").Elements("Device").Select(d => (int)d.Element("IEN")).DefaultIfEmpty(0).Max();
			foreach (XElement d in sent == null ? new XElement[0] : sent.Elements())
			{
				Func<string, string> In = name => (string)d.Elements().FirstOrDefault(e => e.Name.LocalName == name) ?? "";
				Func<string, string> Bool = name => In(name).Equals("true", StringComparison.OrdinalIgnoreCase) || In(name) == "1" ? "true" : "false";
				string ien = In("IEN") != "" && In("IEN") != "0" ? In("IEN") : (++next).ToString();
				XElement ownBy = d.Elements().FirstOrDefault(e => e.Name.LocalName == "ImplantedBy") ?? new XElement("None");
				Func<string, string> By = name => (string)ownBy.Elements().FirstOrDefault(e => e.Name.LocalName == name) ?? "";
				string[] by = By("Name") != "" ? new[] { By("IEN") == "" ? "0" : By("IEN"), By("Name") } : implantedBy;
				devices.Add(new XElement("Device",
					new XElement("IEN", ien), new XElement("Name", In("Name")), new XElement("ID", In("ID")),
					new XElement("ID_Issuing_Agency", In("ID_Issuing_Agency")), new XElement("UDI", In("UDI")),
					new XElement("OriginalSearchValue", In("SearchValue")),
					new XElement("ImplantedBy", new XElement("IEN", by[0]), new XElement("Name", by[1])),
					new XElement("SerialNumber", In("SerialNumber")), new XElement("Lot_Batch", In("Lot_Batch")),
					new XElement("ManufacturedDate", FMPair(In("ManufacturedDate"))), new XElement("ExpirationDate", FMPair(In("ExpirationDate"))),
					new XElement("HCTP", Bool("HCTP")), new XElement("GMDN_PT_Name", In("GMDN_PT_Name")),
					new XElement("SNOMED_CT_DESC", In("SNOMED_CT_DESC")), new XElement("SNOMED_CT_CODE", In("SNOMED_CT_CODE")),
					new XElement("BrandName", In("BrandName")), new XElement("Version_Model", In("Version_Model")),
					new XElement("CompanyName", In("CompanyName")), new XElement("LatexWarning", Bool("LatexWarning")),
					new XElement("Description", In("Description")), new XElement("MRI_Safety_Info", In("MRI_Safety_Info"))));
			}
			Put(entry, "Devices", devices.ToArray());
			XElement first = devices.FirstOrDefault();
			entry.SetElementValue("PrimarySNOMEDDesc", first == null ? "" : (string)first.Element("SNOMED_CT_DESC"));
			entry.SetElementValue("PrimaryGMDNName", first == null ? "" : (string)first.Element("GMDN_PT_Name"));
		}

		/// <summary>A visit string "location;FileMan date/time;category" gives its visit, added when new.</summary>
		private static string FindOrAddVisit(string dfn, string visitStr)
		{
			string[] v = visitStr.Split(';');
			string[] found = Read("visits.txt").FirstOrDefault(r => F(r, 1) == dfn && F(r, 2) == F(v, 1) && F(r, 3) == F(v, 0));
			if (found != null)
				return found[0];
			string ien = (Read("visits.txt").Select(r => int.Parse(r[0])).DefaultIfEmpty(0).Max() + 1).ToString();
			Append("visits.txt", ien + U + dfn + U + F(v, 1) + U + F(v, 0));
			return ien;
		}

		/// <summary>"IEN;file(|Name" or "|Name" as { IEN or "0", Name }.</summary>
		private static string[] Pointer(string value)
		{
			string ien = value.Split('|')[0].Split(';')[0];
			return new[] { ien == "" ? "0" : ien, value.Contains("|") ? value.Substring(value.IndexOf('|') + 1) : "" };
		}

		/// <summary>FMDate and External elements of a FileMan date.</summary>
		private static XElement[] FMPair(string fm)
		{
			return new[] { new XElement("FMDate", fm), new XElement("External", FileMan.External(fm)) };
		}

		/// <summary>Sets the child element name of entry to hold exactly content.</summary>
		private static void Put(XElement entry, string name, params object[] content)
		{
			XElement e = entry.Element(name);
			if (e == null)
				entry.Add(e = new XElement(name));
			e.ReplaceNodes(content);
		}

		#endregion
	}

	/// <summary>FileMan dates: YYYMMDD.HHMMSS with YYY = year - 1700; month or day 00 when not known.</summary>
	public static class FileMan
	{
		public static string FromDate(DateTime d, bool withTime)
		{
			string date = ((d.Year - 1700) * 10000 + d.Month * 100 + d.Day).ToString(CultureInfo.InvariantCulture);
			string time = d.ToString("HHmmss", CultureInfo.InvariantCulture).TrimEnd('0');
			return withTime && time != "" ? date + "." + time : date;
		}

		/// <summary>The date a FileMan value stands for (unknown month or day as 1); MinValue when empty or invalid.</summary>
		public static DateTime ToDate(string fm)
		{
			double value;
			if (string.IsNullOrEmpty(fm) || !double.TryParse(fm, NumberStyles.Float, CultureInfo.InvariantCulture, out value) || value < 10000)
				return DateTime.MinValue;
			string[] parts = fm.Split('.');
			int date = int.Parse(parts[0], CultureInfo.InvariantCulture);
			string time = (parts.Length > 1 ? parts[1] : "").PadRight(6, '0');
			return new DateTime(date / 10000 + 1700, Math.Max(1, date / 100 % 100), Math.Max(1, date % 100),
				int.Parse(time.Substring(0, 2)), int.Parse(time.Substring(2, 2)), int.Parse(time.Substring(4, 2)));
		}

		/// <summary>"MM/dd/yyyy" ("MM/yyyy" without day, "yyyy" without month), "" when empty.</summary>
		public static string External(string fm)
		{
			DateTime d = ToDate(fm);
			if (d == DateTime.MinValue)
				return "";
			int date = int.Parse(fm.Split('.')[0], CultureInfo.InvariantCulture);
			string format = date / 100 % 100 == 0 ? "yyyy" : date % 100 == 0 ? "MM/yyyy" : "MM/dd/yyyy";
			return d.ToString(format, CultureInfo.InvariantCulture);
		}
	}
}
