// Stand-in for the SqlSugar ORM: queries, turned into SQL by linq2db.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using LinqToDB;
using LinqToDB.Data;

namespace SqlSugar
{
    public class SugarQueryable<T>
    {
        private readonly SqlSugarClient client;
        private readonly List<Expression<Func<T, bool>>> wheres = new List<Expression<Func<T, bool>>>();
        private string orderBy;
        private Expression<Func<T, object>> groupBy;

        internal SugarQueryable(SqlSugarClient client)
        {
            this.client = client;
        }

        public SugarQueryable<T> Where(Expression<Func<T, bool>> exp)
        {
            wheres.Add(exp);
            return this;
        }

        /// <summary>
        /// An SQL ORDER BY list of columns, such as "StepID desc, ID".
        /// </summary>
        public SugarQueryable<T> OrderBy(string columns)
        {
            orderBy = columns;
            return this;
        }

        /// <summary>
        /// One row for each distinct key among the rows that the Where keeps.
        /// </summary>
        public SugarQueryable<T> GroupBy(Expression<Func<T, object>> key)
        {
            groupBy = key;
            return this;
        }

        public bool Any(Expression<Func<T, bool>> exp)
        {
            return Where(exp).Run(q => q.Any());
        }

        /// <summary>
        /// The first matching row, or null where none.
        /// </summary>
        public T First(Expression<Func<T, bool>> exp)
        {
            return Where(exp).Run(q => q.FirstOrDefault());
        }

        public int Count()
        {
            return Run(q => q.Count());
        }

        public List<T> ToList()
        {
            if (groupBy == null)
                return Run(q => q.ToList());
            return Run(q => q.AsEnumerable().GroupBy(groupBy.Compile()).Select(g => g.First()).ToList());
        }

        /// <summary>
        /// The rows of the 1-based page pageIndex, of pageSize rows each; total gets the number of all matching rows.
        /// </summary>
        public List<T> ToPageList(int pageIndex, int pageSize, ref int total)
        {
            total = Count();
            return Run(q => q.Skip((pageIndex - 1) * pageSize).Take(pageSize).ToList());
        }

        private R Run<R>(Func<IQueryable<T>, R> work)
        {
            return client.Use(db => work(Sorted(wheres.Aggregate(Table(db), (q, where) => q.Where(where)))));
        }

        /// <summary>
        /// Queryable&lt;T&gt; asks nothing of T, as its callers don't; linq2db's GetTable asks for a class.
        /// </summary>
        private static IQueryable<T> Table(DataConnection db)
        {
            var getTable = typeof(DataExtensions).GetMethod(nameof(DataExtensions.GetTable), new[] { typeof(IDataContext) });
            return (IQueryable<T>)getTable.MakeGenericMethod(typeof(T)).Invoke(null, new object[] { db });
        }

        private IQueryable<T> Sorted(IQueryable<T> query)
        {
            if (string.IsNullOrWhiteSpace(orderBy))
                return query;
            IOrderedQueryable<T> sorted = null;
            foreach (var column in orderBy.Split(','))
            {
                var words = column.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                var row = Expression.Parameter(typeof(T));
                var key = Expression.Lambda<Func<T, object>>(Expression.Convert(Expression.PropertyOrField(row, words[0]), typeof(object)), row);
                var desc = words.Length > 1 && words[1].Equals("desc", StringComparison.OrdinalIgnoreCase);
                if (sorted == null)
                    sorted = desc ? query.OrderByDescending(key) : query.OrderBy(key);
                else
                    sorted = desc ? sorted.ThenByDescending(key) : sorted.ThenBy(key);
            }
            return sorted;
        }
    }

    public class SqlQueryable<T>
    {
        private readonly SqlSugarClient client;
        private readonly string sql;

        internal SqlQueryable(SqlSugarClient client, string sql)
        {
            this.client = client;
            this.sql = sql;
        }

        public List<T> ToList()
        {
            return client.Ado.SqlQuery<T>(sql);
        }

        public int Count()
        {
            return client.Use(db => db.Execute<int>("select count(*) from (" + sql + ") t"));
        }
    }
}
