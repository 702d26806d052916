// Stand-in for the SqlSugar ORM: the mapping attributes, read by linq2db as its own.
using LinqToDB.Mapping;

namespace SqlSugar
{
    /// <summary>
    /// The table of a class; without it, the class name. A derived class keeps its base's table unless it has its own.
    /// </summary>
    public class SugarTableAttribute : TableAttribute
    {
        public SugarTableAttribute(string tableName) : base(tableName)
        {
            IsColumnAttributeRequired = false;
        }
    }

    public class SugarColumnAttribute : ColumnAttribute
    {
        /// <summary>
        /// The property is not a column.
        /// </summary>
        public bool IsIgnore
        {
            get { return !IsColumn; }
            set { IsColumn = !value; }
        }
    }
}
