// Stand-in for the SqlSugar ORM: the insert, update and delete commands, run through linq2db.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using LinqToDB;

namespace SqlSugar
{
    public class SugarInsertable<T> where T : class, new()
    {
        private readonly SqlSugarClient client;
        private readonly List<T> rows;

        internal SugarInsertable(SqlSugarClient client, List<T> rows)
        {
            this.client = client;
            this.rows = rows;
        }

        public int ExecuteCommand()
        {
            return client.Use(db => rows.Sum(row => db.Insert(row)));
        }

        /// <summary>
        /// The key that the database gave the new row, or 0 where the key is not numbered by the database.
        /// </summary>
        public int ExecuteReturnIdentity()
        {
            return client.Use(db =>
            {
                if (db.MappingSchema.GetEntityDescriptor(typeof(T)).Columns.Any(c => c.IsIdentity))
                    return db.InsertWithInt32Identity(rows[0]);
                db.Insert(rows[0]);
                return 0;
            });
        }
    }

    public class SugarUpdateable<T> where T : class, new()
    {
        private readonly SqlSugarClient client;
        private readonly List<T> rows;

        internal SugarUpdateable(SqlSugarClient client, List<T> rows)
        {
            this.client = client;
            this.rows = rows;
        }

        /// <summary>
        /// Updates each row by its primary key; returns the rows changed. A row whose columns are all key has nothing to change.
        /// </summary>
        public int ExecuteCommand()
        {
            return client.Use(db => db.MappingSchema.GetEntityDescriptor(typeof(T)).Columns.All(c => c.IsPrimaryKey)
                ? 0 : rows.Sum(row => db.Update(row)));
        }
    }

    public class SugarDeleteable<T> where T : class, new()
    {
        private readonly SqlSugarClient client;
        private readonly List<T> rows;
        private Expression<Func<T, bool>> where;

        internal SugarDeleteable(SqlSugarClient client, List<T> rows)
        {
            this.client = client;
            this.rows = rows;
        }

        public SugarDeleteable<T> Where(Expression<Func<T, bool>> exp)
        {
            where = exp;
            return this;
        }

        /// <summary>
        /// Deletes the rows that match the Where, else the given rows by their primary key.
        /// </summary>
        public int ExecuteCommand()
        {
            return client.Use(db => where != null ? db.GetTable<T>().Where(where).Delete() : rows.Sum(row => db.Delete(row)));
        }
    }

    public class SimpleClient<T> where T : class, new()
    {
        private readonly SqlSugarClient client;

        public SimpleClient(SqlSugarClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// Sets the columns that the member-init names on the matching rows; true when a row changed.
        /// </summary>
        public bool Update(Expression<Func<T, T>> columns, Expression<Func<T, bool>> whereExpression)
        {
            return client.Use(db => db.GetTable<T>().Where(whereExpression).Update(columns)) > 0;
        }
    }
}
