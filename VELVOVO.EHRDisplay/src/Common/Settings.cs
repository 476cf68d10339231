/*
 * Holds one process-wide table of string settings keyed by name. Typed setters store values as
 * text and typed getters parse them back, falling back to the caller's default when the key is
 * absent or the text does not parse. Save and Read move the whole table to and from JSON. Setters
 * raise nothing themselves, so callers call SetModified to fire SettingsChanged after a batch of
 * edits.
 */
using System;
using System.Collections.Generic;

namespace VELVOVO.EHRDisplay.Common
{
	public sealed class Settings : IEnumerable<KeyValuePair<string, string>>
	{
		#region fields

		Dictionary<string, string> items;
		static volatile Settings instance;
		static object syncRoot = new Object();

		#endregion

		#region ctor

		Settings ()
		{
			items = new Dictionary<string, string> ();
		}

		#endregion

		#region public properties

		public static Settings Instance {
			get {
				if (instance == null) {
					lock (syncRoot) {
						// Checked again inside the lock so that two threads passing the first
						// check together still create only one instance.
						if (instance == null)
							instance = new Settings ();
					}
				}
				return instance;
			}
		}

		#endregion

		#region events

		public event EventHandler SettingsChanged;

		#endregion

		#region public methods

		public void SetModified ()
		{
			if (SettingsChanged != null)
				SettingsChanged (this, EventArgs.Empty);
		}

		public void Clear ()
		{
			items.Clear ();
		}

		public void SetIntValue (string key, int value)
		{
			items [key] = value.ToString ();
		}

		public void SetStringValue (string key, string value)
		{
			items [key] = value;
		}

		public int GetIntValue (string key, int defaultValue = 0)
		{
			string str;
			int value;

			// A stored "abc" read under an int key returns defaultValue instead of throwing.
			if (items.TryGetValue (key, out str) && Int32.TryParse (str, out value))
				return value;
			return defaultValue;
		}

		public void SetBoolValue (string key, bool value)
		{
			items [key] = value.ToString ();
		}

		public bool GetBoolValue (string key, bool defaultValue = false)
		{
			string str;
			bool value;

			if (items.TryGetValue (key, out str) && Boolean.TryParse (str, out value))
				return value;
			return defaultValue;
		}

		public string GetStringValue (string key, string defaultValue = null)
		{
			string str;

			if (items.TryGetValue (key, out str))
				return str;
			return defaultValue;
		}

		public string Save ()
		{
			return items.ToJson ();
		}

		public void Read (string jsonText)
		{
			// Replaces the whole table, so keys set before Read are dropped.
			this.items = jsonText.FromJson<Dictionary<String, string>> ();
		}

		#endregion

		#region Implementation

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator ()
		{
			return items.GetEnumerator ();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
		{
			return items.GetEnumerator ();
		}

		#endregion
	}
}
