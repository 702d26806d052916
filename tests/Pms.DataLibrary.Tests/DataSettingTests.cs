/*
 * Checks the database settings against the real config file next to the library assembly. A
 * missing file is written with defaults, and a file written by the test is loaded on
 * InitDBSetting. A malformed file gives the defaults back and is left as it was.
 */
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Xunit;

namespace Pms.DataLibrary.Tests
{
    public class DataSettingTests
    {
        [Fact]
        public void WritesDefaultsOnlyWhereMissingAndReadsTheFile()
        {
            // This is the file that the first read of SettingData is expected to create when it is
            // missing.
            var config = Path.Combine(Path.GetDirectoryName(typeof(DataSetting).Assembly.Location), "PMS", "Config", "DBSetting.xml");
            if (File.Exists(config))
                File.Delete(config);
            Assert.Equal("127.0.0.1", DataSetting.SettingData.DataSource);
            Assert.True(File.Exists(config));

            using (var writer = new StreamWriter(config))
                new XmlSerializer(typeof(DBSettingData)).Serialize(writer, new DBSettingData { DataSource = "localhost", Port = "3307", DataSaveMode = EDataSaveMode.Mariadb });
            DataSetting.InitDBSetting();
            Assert.Equal(("localhost", "3307", EDataSaveMode.Mariadb), (DataSetting.SettingData.DataSource, DataSetting.SettingData.Port, DataSetting.SettingData.DataSaveMode));

            File.WriteAllText(config, "<DBSettingData><DataSource>db1</DataSource>");
            // Nulling the private static cache makes the next SettingData read load the file
            // again, and the truncated XML must then give defaults without being overwritten.
            typeof(DataSetting).GetField("_DBSetting", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Assert.Equal("127.0.0.1", DataSetting.SettingData.DataSource);
            Assert.Equal("<DBSettingData><DataSource>db1</DataSource>", File.ReadAllText(config));
        }
    }
}
