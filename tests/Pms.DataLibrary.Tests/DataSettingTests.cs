using System.IO;
using System.Xml.Serialization;
using Xunit;

namespace Pms.DataLibrary.Tests
{
    public class DataSettingTests
    {
        [Fact]
        public void WritesDefaultsWhereMissingAndReadsTheFile()
        {
            var config = Path.Combine(Path.GetDirectoryName(typeof(DataSetting).Assembly.Location), "PMS", "Config", "DBSetting.xml");
            if (File.Exists(config))
                File.Delete(config);
            Assert.Equal("127.0.0.1", DataSetting.SettingData.DataSource);
            Assert.True(File.Exists(config));

            using (var writer = new StreamWriter(config))
                new XmlSerializer(typeof(DBSettingData)).Serialize(writer, new DBSettingData { DataSource = "localhost", Port = "3307", DataSaveMode = EDataSaveMode.Mariadb });
            DataSetting.InitDBSetting();
            Assert.Equal(("localhost", "3307", EDataSaveMode.Mariadb), (DataSetting.SettingData.DataSource, DataSetting.SettingData.Port, DataSetting.SettingData.DataSaveMode));
        }
    }
}
