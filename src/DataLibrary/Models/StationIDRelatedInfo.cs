/*
 * Maps the stationidrelatedinfo table, keyed by an integer the database assigns.
 */
using SqlSugar;

namespace Pms.DataLibrary.Models
{
    /// <summary>
    /// 站点关联
    /// </summary>
    [SugarTable("stationidrelatedinfo")]
    public class StationIDRelatedInfo
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int ID { get; set; }
    }
}
