/*
 * Mirrors stored settings into the viewer's ActiveX options. It also keeps a separate string
 * dictionary that can be saved to and restored from XML text.
 */
using System.Collections.Generic;
using RadCoreLib;
using Settings = VELVOVO.EHRDisplay.Common.Settings;

namespace VELVOVO.EHRDisplay.RadCore.Net
{
    public class Options
    {
        private readonly RadCoreLib.Options _Options;
        internal Dictionary<string, string> Items = new Dictionary<string, string>();

        public Options(RadCoreLib.Options Options)
        {
            _Options = Options;           
        }

        public string Save()
        {
            // Only Items is saved. The indexer and Read() change the wrapped options without
            // touching Items, so values set that way are not included.
            return Items.Serialize();
        }

        public string this[string key]
        {
            get { return _Options[key]; }
            set { _Options[key] = value; }
        }

        public void Read()
        {
            _Options.Clear();
            foreach (var item in Settings.Instance)
            {
                _Options[item.Key] = item.Value;
            }
        }

        public void Read(string data)
        {
            // Items is replaced even when there are no wrapped options to copy into.
            Items = data.Deserialize<Dictionary<string, string>>();
            if (_Options != null)
            {
                foreach (var item in Items)
                {
                    _Options[item.Key] = item.Value;
                }
            }
        }
    }
}
