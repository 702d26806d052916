// Stand-in for the SqlSugar ORM, which the package registry here doesn't serve: only the members that
// Pms.DataLibrary and Pms.Interface call. The SQL work is handed on to linq2db over MySqlConnector.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using LinqToDB;
using LinqToDB.Data;
using LinqToDB.Mapping;
using LinqToDB.SqlQuery;

namespace SqlSugar
{
    public enum DbType
    {
        MySql,
    }

    public enum InitKeyType
    {
        Attribute,
    }

    public class AopEvents
    {
        /// <summary>
        /// Called with each statement's SQL text and its parameters before it runs.
        /// </summary>
        public Action<string, SugarParameter[]> OnLogExecuting { get; set; }
    }

    public class ConnectionConfig
    {
        public string ConnectionString { get; set; }

        public DbType DbType { get; set; }

        /// <summary>
        /// Each statement opens and closes its own connection, except inside a transaction.
        /// </summary>
        public bool IsAutoCloseConnection { get; set; }

        public InitKeyType InitKeyType { get; set; }

        public AopEvents AopEvents { get; set; }
    }

    public class SugarParameter
    {
        public SugarParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }
    }

    public class SqlSugarClient
    {
        /// <summary>
        /// Strings get a length, so that a string key fits in the index of MariaDB.
        /// </summary>
        private static readonly MappingSchema Schema = new MappingSchema();

        static SqlSugarClient()
        {
            Schema.SetDataType(typeof(string), new SqlDataType(new DbDataType(typeof(string), DataType.NVarChar, null, 255)));
        }

        private readonly ConnectionConfig config;

        /// <summary>
        /// The connection that the statements share from BeginTran to CommitTran or RollbackTran.
        /// </summary>
        internal DataConnection Tran;

        public SqlSugarClient(ConnectionConfig config)
        {
            this.config = config;
            Ado = new AdoProvider(this);
            CodeFirst = new CodeFirstProvider(this);
        }

        public AdoProvider Ado { get; }

        public CodeFirstProvider CodeFirst { get; }

        internal DataConnection Open()
        {
            var options = new DataOptions()
                .UseConnectionString(ProviderName.MariaDB10MySqlConnector, config.ConnectionString)
                .UseMappingSchema(Schema);
            var log = config.AopEvents?.OnLogExecuting;
            if (log != null)
                options = options.UseTracing(TraceLevel.Info, info =>
                {
                    if (info.TraceInfoStep == TraceInfoStep.BeforeExecute && info.Command != null)
                        log(info.Command.CommandText, info.Command.Parameters.Cast<DbParameter>()
                            .Select(p => new SugarParameter(p.ParameterName, p.Value)).ToArray());
                });
            return new DataConnection(options);
        }

        /// <summary>
        /// Runs the work on the transaction's connection, else on a connection of its own that is closed after it.
        /// </summary>
        internal R Use<R>(Func<DataConnection, R> work)
        {
            if (Tran != null)
                return work(Tran);
            using (var db = Open())
                return work(db);
        }

        public SugarInsertable<T> Insertable<T>(T entity) where T : class, new()
        {
            return new SugarInsertable<T>(this, new List<T> { entity });
        }

        public SugarInsertable<T> Insertable<T>(List<T> entities) where T : class, new()
        {
            return new SugarInsertable<T>(this, entities);
        }

        /// <summary>
        /// Fills a row of T's table from the object's properties of the same names.
        /// </summary>
        public SugarInsertable<T> Insertable<T>(object columns) where T : class, new()
        {
            var row = new T();
            foreach (var from in columns.GetType().GetProperties())
            {
                var to = typeof(T).GetProperty(from.Name);
                if (to != null && to.CanWrite && to.PropertyType.IsAssignableFrom(from.PropertyType))
                    to.SetValue(row, from.GetValue(columns));
            }
            return Insertable(row);
        }

        public SugarUpdateable<T> Updateable<T>(T entity) where T : class, new()
        {
            return new SugarUpdateable<T>(this, new List<T> { entity });
        }

        public SugarUpdateable<T> Updateable<T>(List<T> entities) where T : class, new()
        {
            return new SugarUpdateable<T>(this, entities);
        }

        public SugarDeleteable<T> Deleteable<T>() where T : class, new()
        {
            return new SugarDeleteable<T>(this, new List<T>());
        }

        public SugarDeleteable<T> Deleteable<T>(T entity) where T : class, new()
        {
            return new SugarDeleteable<T>(this, new List<T> { entity });
        }

        public SugarDeleteable<T> Deleteable<T>(List<T> entities) where T : class, new()
        {
            return new SugarDeleteable<T>(this, entities);
        }

        public SugarDeleteable<T> Deleteable<T>(Expression<Func<T, bool>> where) where T : class, new()
        {
            return Deleteable<T>().Where(where);
        }

        public SugarQueryable<T> Queryable<T>()
        {
            return new SugarQueryable<T>(this);
        }

        public SqlQueryable<T> SqlQueryable<T>(string sql)
        {
            return new SqlQueryable<T>(this, sql);
        }
    }
}
