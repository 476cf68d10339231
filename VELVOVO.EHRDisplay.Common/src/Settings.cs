/*
 * Keeps application settings as string pairs in one process-wide instance. Typed setters turn
 * values into text, and typed getters parse them back, falling back to the caller's default when
 * the key is absent or the text does not parse. Save and Read turn the whole dictionary into JSON
 * text and back, and enumeration walks the pairs directly. Editing never raises SettingsChanged on
 * its own, so callers must call SetModified after a change to notify listeners.
 */
using System.Collections;
using System.Collections.Generic;

namespace VELVOVO.EHRDisplay.Common
{
	public sealed class Settings : IEnumerable<KeyValuePair<string, string>>
	{
		#region Events

		public event System.EventHandler SettingsChanged;

		#endregion

		#region Ctr

		private Settings()
		{
			this.items = new Dictionary<string, string>();
		}

		#endregion	
		
		#region Properties

		/// <summary>
		/// Volatile so that a thread which sees a non-null instance also sees it fully built under
		/// the double-checked lock in Instance.
		/// </summary>
		static volatile Settings instance;
		static object syncRoot = new object();

		public static Settings Instance
		{
		  get 
		  {
		     // The first null check skips the lock once the instance exists. The second check,
		     // inside the lock, stops two threads that both saw null from each building an
		     // instance.
		     if (instance == null) 
		     {
		        lock (syncRoot) 
		        {
		           if (instance == null) 
		              instance = new Settings();
		        }
		     }

		     return instance;
		  }
		}

		#endregion
		
		#region Methods
		
		/// <summary>
		/// Notify Watchers that the Settings has changed.
		/// </summary>
		public void SetModified()
		{
			if (this.SettingsChanged != null)
			{
				this.SettingsChanged(this, System.EventArgs.Empty);
			}
		}

		/// <summary>
		/// Clears all the settings from Settings object.
		/// </summary>
		public void Clear()
		{
			this.items.Clear();
		}

		#endregion        
		
		#region Setters

		/// <summary>
		/// Sets a setting of type int
		/// </summary>
		/// <param name="key"></param>
		/// <param name="value"></param>
		public void SetIntValue(string key, int value)
		{
			// Stored with the current culture's formatting, which GetIntValue's int.TryParse reads
			// back under the same culture.
			this.items[key] = value.ToString();
		}

		public void SetStringValue(string key, string value)
		{
			this.items[key] = value;
		}

		#endregion

		#region Getters

		/// <summary>
		/// Gets a setting of type integer from the settings object.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public int GetIntValue(string key, int defaultValue = 0)
		{
			// A missing key and unparsable text both give defaultValue. For example, a stored
			// "abc" or "3.5" returns the default, while "42" returns 42.
			if (this.items.TryGetValue(key, out string value))
			{
				if (int.TryParse(value, out int result))
				{
					return result;
				}
			}

			return defaultValue;
		}

		/// <summary>
		/// Sets a setting of type boolean.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="value"></param>
		public void SetBoolValue(string key, bool value)
		{
			// bool.ToString gives "True" or "False", which bool.TryParse in GetBoolValue accepts.
			this.items[key] = value.ToString();
		}

		/// <summary>
		/// Gets a setting of type bool from the settings object.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public bool GetBoolValue(string key, bool defaultValue = false)
		{
			if (this.items.TryGetValue(key, out string value))
			{
				if (bool.TryParse(value, out bool result))
				{
					return result;
				}
			}

			return defaultValue;
		}

		/// <summary>
		/// Gets a string value.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public string GetStringValue(string key, string defaultValue = null)
		{
			if (this.items.TryGetValue(key, out string value))
			{
				return value;
			}

			return defaultValue;
		}

		#endregion

		#region Save \ Read

		/// <summary>
		/// Save settings;
		/// </summary>
		/// <returns></returns>
		public string Save()
		{
			return this.items.ToJson();
		}

		/// <summary>
		/// Read settings
		/// </summary>
		/// <param name="jsonText"></param>
		public void Read(string jsonText)
		{
			// Replaces the whole dictionary rather than merging, so any value set before Read is
			// lost.
			this.items = jsonText.FromJson<Dictionary<string, string>>();
		}

		#endregion

		#region IEnumerable<KeyValuePair<string,string>>

		/// <summary>
		/// Gets the enumerator.
		/// </summary>
		/// <returns></returns>
		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return this.items.GetEnumerator();
		}

		/// <summary>
		/// Gets the enumerator.
		/// </summary>
		/// <returns></returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.items.GetEnumerator();
		}

		#endregion

		#region Data

		Dictionary<string, string> items;

		#endregion


	}
}
