/*
 * Maps tasks to taskinfo and finished tasks to histaskinfo, which inherits the same columns, plus
 * midtaskinfo, a separate table with a database-numbered key.
 */
using SqlSugar;

namespace Pms.DataLibrary.Models
{
    /// <summary>
    /// 任务
    /// </summary>
    [SugarTable("taskinfo")]
    public class TaskInfo
    {
        [SugarColumn(IsPrimaryKey = true)]
        public string TaskID { get; set; }
    }

    /// <summary>
    /// 历史任务
    /// </summary>
    [SugarTable("histaskinfo")]
    public class HisTaskInfo : TaskInfo
    {
    }

    /// <summary>
    /// 中间任务
    /// </summary>
    [SugarTable("midtaskinfo")]
    public class MidTaskInfo
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int ID { get; set; }
    }
}
