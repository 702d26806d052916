/*
 * Maps the reporturlinfo table, keyed by an integer the database assigns.
 */
using SqlSugar;

namespace Pms.DataLibrary.Models
{
    /// <summary>
    /// 上报地址
    /// </summary>
    [SugarTable("reporturlinfo")]
    public class ReportUrlInfo
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int ID { get; set; }
    }
}
