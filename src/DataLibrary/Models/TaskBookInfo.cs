/*
 * Maps task books and templates to two tables, each keyed by an integer the database assigns.
 */
using SqlSugar;

namespace Pms.DataLibrary.Models
{
    /// <summary>
    /// 任务书
    /// </summary>
    [SugarTable("taskbookinfo")]
    public class TaskBookInfo
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int ID { get; set; }
        /// <summary>
        /// Free text; the tests use it to tell rows apart, and duplicates are allowed.
        /// </summary>
        public string Taskgroup { get; set; }
    }

    /// <summary>
    /// 模板
    /// </summary>
    [SugarTable("templateinfo")]
    public class TemplateInfo
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int ID { get; set; }
    }
}
