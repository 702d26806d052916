// Stand-in for the SqlSugar ORM: transactions, raw SQL and table creation, run through linq2db.
using System.Collections.Generic;
using System.Linq;
using LinqToDB;
using LinqToDB.Data;

namespace SqlSugar
{
    public class AdoProvider
    {
        private readonly SqlSugarClient client;

        internal AdoProvider(SqlSugarClient client)
        {
            this.client = client;
        }

        public void BeginTran()
        {
            client.Tran = client.Open();
            client.Tran.BeginTransaction();
        }

        public void CommitTran()
        {
            using (var db = client.Tran)
            {
                client.Tran = null;
                db?.CommitTransaction();
            }
        }

        public void RollbackTran()
        {
            using (var db = client.Tran)
            {
                client.Tran = null;
                db?.RollbackTransaction();
            }
        }

        public List<T> SqlQuery<T>(string sql)
        {
            return SqlQuery<T>(sql, new List<SugarParameter>());
        }

        public List<T> SqlQuery<T>(string sql, List<SugarParameter> parameters)
        {
            var values = parameters.Select(p => new DataParameter(p.ParameterName, p.Value)).ToArray();
            return client.Use(db => db.Query<T>(sql, values).ToList());
        }
    }

    public class CodeFirstProvider
    {
        private readonly SqlSugarClient client;

        internal CodeFirstProvider(SqlSugarClient client)
        {
            this.client = client;
        }

        public void InitTables<T1, T2>() where T1 : class where T2 : class
        {
            InitTable<T1>();
            InitTable<T2>();
        }

        public void InitTables<T1, T2, T3>() where T1 : class where T2 : class where T3 : class
        {
            InitTables<T1, T2>();
            InitTable<T3>();
        }

        public void InitTables<T1, T2, T3, T4>() where T1 : class where T2 : class where T3 : class where T4 : class
        {
            InitTables<T1, T2, T3>();
            InitTable<T4>();
        }

        /// <summary>
        /// Creates the table of T where it does not exist yet and leaves an existing one alone.
        /// </summary>
        private void InitTable<T>() where T : class
        {
            // Unlike SqlSugar's InitTables, which on an existing table also adds the columns a
            // class has gained, this stub leaves such a table unchanged, so added properties get
            // no column.
            client.Use(db => db.CreateTable<T>(tableOptions: TableOptions.CreateIfNotExists));
        }
    }
}
