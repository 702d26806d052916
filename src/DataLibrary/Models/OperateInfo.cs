/*
 * Maps the operateinfo table, whose only column is a string key the caller supplies.
 */
using SqlSugar;

namespace Pms.DataLibrary.Models
{
    /// <summary>
    /// 作业布局规则
    /// </summary>
    [SugarTable("operateinfo")]
    public class OperateInfo
    {
        [SugarColumn(IsPrimaryKey = true)]
        public string ID { get; set; }
    }
}
