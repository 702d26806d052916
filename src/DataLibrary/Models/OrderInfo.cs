/*
 * Maps orderinfo and hisorderinfo, which takes the same columns by inheritance under its own table
 * name.
 */
using SqlSugar;

namespace Pms.DataLibrary.Models
{
    /// <summary>
    /// 车单
    /// </summary>
    [SugarTable("orderinfo")]
    public class OrderInfo
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int ID { get; set; }
    }

    /// <summary>
    /// 历史车单
    /// </summary>
    [SugarTable("hisorderinfo")]
    public class HisOrderInfo : OrderInfo
    {
    }
}
