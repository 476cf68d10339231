/*
 * Holds process-wide flags in static fields that Read fills from the ini file's Debug and TestData
 * sections, plus a per-user data folder. Until Read runs, the flags keep their false defaults.
 */
using VELVOVO.EHRDisplay.Common;
using System;
using System.Collections.Generic;
using System.IO;

namespace VELVOVO.EHRDisplay.Viewer
{
    public static class GlobalVars
    {
        private static string _DataFolderPath = null;

        public static bool EnableLog = false;
        public static bool EnableAttach = false;
        public static bool CaptureData = false;
        public static string CaptureFolder;

        public static bool LoadTestData = false;
        public static List<string> TestData = new List<string>();

        public static string GetDataPath(string fileName)
        {
            // The folder under the local application-data directory is built and created on first
            // use and then cached, so later calls only combine the file name.
            if (_DataFolderPath == null)
            {
                _DataFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "VueCentric", "Data");
                if (!Directory.Exists(_DataFolderPath))
                {
                    Directory.CreateDirectory(_DataFolderPath);
                }
            }

            return Path.Combine(_DataFolderPath, fileName);
        }
        public static void Read()
        {
            IniFile.Instance.Load();
            EnableLog = IniFile.Instance.IsEnabled("Debug", "EnableLog");
            EnableAttach = IniFile.Instance.IsEnabled("Debug", "EnableAttach");
            CaptureData = IniFile.Instance.IsEnabled("Debug", "CaptureData");
            CaptureFolder = IniFile.Instance.GetValue("Debug", "CaptureFolder");

            // For Initial Testing
            LoadTestData = IniFile.Instance.IsEnabled("Debug", "LoadTestData");
            // Keys are read as Data0, Data1 and so on, stopping at the first missing or empty
            // value, so with Data0 and Data2 but no Data1 only Data0 is kept.
            if (LoadTestData)
            {
                int index = 0;
                while (true)
                {
                    string data = IniFile.Instance.GetValue("TestData", string.Format("Data{0}", index++));
                    if (string.IsNullOrEmpty(data))
                        break;
                    // Read does not clear TestData first, so calling it twice adds the entries
                    // again.
                    TestData.Add(data);
                }
            }
        }
    }
}
