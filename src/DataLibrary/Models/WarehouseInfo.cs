/*
 * Maps warehouses and warehouse groups to two tables, each keyed by a number the database assigns
 * on insert.
 */
using SqlSugar;

namespace Pms.DataLibrary.Models
{
    /// <summary>
    /// 仓库
    /// </summary>
    [SugarTable("warehouseinfo")]
    public class WarehouseInfo
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int ID { get; set; }
    }

    /// <summary>
    /// 仓库组
    /// </summary>
    [SugarTable("warehousegroupinfo")]
    public class WarehouseGroupInfo
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int ID { get; set; }
        /// <summary>
        /// The group's only column besides its key.
        /// </summary>
        public string OperationName { get; set; }
    }
}
