/*
 * Holds database connection settings and keeps them as XML in a PMS/Config folder beside the
 * executing assembly. The first read of SettingData loads DBSettingData from DBSetting.xml, falls
 * back to the field defaults when loading fails, and writes a default file if none exists. Load
 * and save errors are swallowed silently.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace Pms.DataLibrary
{

    /// <summary>
    /// XmlSerializer reads and writes these public fields, so renaming one changes its XML element
    /// name and leaves older files unable to fill it.
    /// </summary>
    public class DBSettingData
    {
        public EDataSaveMode DataSaveMode = EDataSaveMode.SqlLite;

        public string DataSource = "127.0.0.1";

        public string InitialCatalog = "PmsV4";

        public string uid = "root";

        public string pwd = "";

        public string Port = "3306";
    }

    public class DataSetting
    {
        static DBSettingData _DBSetting = null;

        static string _Path = "";

        static string _FilePath = "";

        public static DBSettingData SettingData
        {
            get
            {
                // Loading happens on first access only; later reads return the cached instance
                // unless InitDBSetting is called again.
                if (_DBSetting == null)
                {
                    InitDBSetting();
                    // A file that exists but fails to parse is not overwritten; only a missing
                    // file gets the defaults written.
                    if (!File.Exists(_FilePath))
                        SaveDBSetting();
                }
                return _DBSetting;
            }
        }

        /// <summary>
        /// Åä±ðÊý¾Ýxml¶Áà¡
        /// </summary>
        public static void InitDBSetting()
        {
            // The default instance is assigned first so it remains in place when the reader or
            // deserializer throws.
            _DBSetting = new DBSettingData();
            XmlSerializer xs = new XmlSerializer(_DBSetting.GetType());

            try
            {
                if (_Path == "")
                {
                    InitConfigPath();
                }
                using (TextReader reader = new StreamReader(_FilePath))
                {
                    _DBSetting = xs.Deserialize(reader) as DBSettingData;
                }
            }
            catch (Exception)
            {
            }
        }

        private static void SaveDBSetting()
        {
            try
            {
                XmlSerializer xs = new XmlSerializer(_DBSetting.GetType());
                if (_Path == "")
                {
                    InitConfigPath();
                }
                DirectoryInfo di = new DirectoryInfo(_Path);
                if (!di.Exists)
                {
                    di.Create();
                }
                using (TextWriter writer = new StreamWriter(_FilePath))
                {
                    xs.Serialize(writer, _DBSetting);
                }
            }
            catch { }
        }

        private static void InitConfigPath()
        {
            string locationFile = Assembly.GetExecutingAssembly().Location;
            FileInfo file = new FileInfo(locationFile);
            string sPath = file.DirectoryName;
            // For an assembly in directory D, settings live in D/PMS/Config/DBSetting.xml.
            _Path = Path.Combine(sPath, "PMS", "Config");
            _FilePath = Path.Combine(_Path, "DBSetting.xml");
        }
    }
}
