/*
 * Wraps SqlSugar access to a MySQL database in static helpers that insert, update, query, count,
 * page and delete entities of any mapped type. Each helper gets a new client from Db, which is
 * built from the shared connection string that SetDataBase can rewrite. Most helpers first check
 * IsDataDbConnect, which is set once at class initialization by a trivial query. They then catch
 * and log exceptions and return a fallback such as 0, false, null, -1 or an empty list. The
 * helpers named WithException skip both the check and the catch, so errors reach the caller.
 */
using Pms.Common.Log;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Pms.DataLibrary
{
    /// <summary>
    /// 数据库操作上下文类
    /// </summary>
    public class DataContext
    {
        /// <summary>
        /// 数据库名称
        /// </summary>
        public static string DataBase { get; private set; } = "pmsv4";

        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        private static string connectStr = "Data Source=localhost;Port=3306;User ID=root;Password=your_password;Initial Catalog=pmsv4;Charset=utf8;SslMode=none;Max pool size=100";

        /// <summary>
        /// 数据库是否连通，true:连通，false:未连通
        /// </summary>
        public static bool IsDataDbConnect = IsConnectDb();

        /// <summary>
        /// 设置数据库的名称
        /// </summary>
        /// <param name="database"></param>
        public static void SetDataBase(string database)
        {
            // Only the string changes here; IsDataDbConnect keeps the result of the check made
            // against the catalog in use at class initialization, while every later Db read picks
            // up the new catalog.
            DataBase = database;
            // The whole string is rebuilt with only Initial Catalog replaced, so host, port,
            // account, charset and pool size stay as in the initial value.
            connectStr = "Data Source=localhost;Port=3306;User ID=root;Password=your_password;Initial Catalog=" + database + ";Charset=utf8;SslMode=none;Max pool size=100";
        }

        /// <summary>
        /// 数据连接database
        /// </summary>
        public static SqlSugarClient Db
        {
            // Each read constructs a new SqlSugarClient, so two Db expressions never share a
            // connection or transaction; code that needs a transaction keeps one instance in a
            // local variable, as the service classes do.
            get
            {
                // InitKeyType.Attribute takes primary keys and identity columns from entity
                // attributes, which Updateable and Deleteable of an entity use to find the row,
                // and IsAutoCloseConnection lets each command manage its own connection.
                SqlSugarClient db = new SqlSugarClient(new ConnectionConfig()
                {
                    ConnectionString = connectStr,
                    DbType = DbType.MySql,
                    IsAutoCloseConnection = true,
                    InitKeyType = InitKeyType.Attribute,
                    AopEvents = new AopEvents
                    {
                        OnLogExecuting = (sql, p) =>
                        {
                            // Every SQL text about to run is echoed to the console, without its
                            // parameter values.
                            Console.WriteLine(sql);
                        }
                    }
                });
                return db;
            }
        }

        /// <summary>
        /// 如果实体类中加入特性标记，可自动根据实体类生成表结构、索引、约束，如果已生成则不再创建
        /// </summary>
        public static void CodeFirst()
        {
            // Throws instead of returning a fallback, since nothing else can run without the
            // tables; the flag reflects the check made at class initialization.
            if (!IsDataDbConnect)
            {
                throw new Exception("MariaDB数据库连接失败，PMS无法正常运行！");
            }
            // Each InitTables call goes through a separate client from Db and builds tables for
            // the listed model types from their attributes.
            Db.CodeFirst.InitTables<Models.MidTaskInfo, Models.TaskInfo, Models.HisTaskInfo>();
            Db.CodeFirst.InitTables<Models.OrderInfo, Models.HisOrderInfo>();
            Db.CodeFirst.InitTables<Models.StepInfo, Models.HisStepInfo>();
            Db.CodeFirst.InitTables<Models.TemplateInfo, Models.TaskBookInfo, Models.WarehouseInfo, Models.WarehouseGroupInfo>();
            Db.CodeFirst.InitTables<Models.OperateInfo, Models.ReportUrlInfo, Models.StationIDRelatedInfo, Models.WarehouseGroupInfo>();
        }

        /// <summary>
        /// 插入数据，返回插入成功的数据主键（需数据库主键设置自增长）
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity">插入的实体</param>
        /// <returns>插入成功的数据主键，如返回0则未插入成功或者实体主键非自增长</returns>
        public static int InsertReturnIdentity<T>(T entity) where T : class, new()
        {
            // The exception is logged under LogModule.Data and swallowed, so the caller only ever
            // sees the 0 below.
            if (IsDataDbConnect)
            {
                try
                {
                    // ExecuteReturnIdentity runs the insert and reads back the generated key as an
                    // int.
                    return Db.Insertable(entity).ExecuteReturnIdentity();
                }
                catch (Exception ex)
                {
                    Log.Error(LogModule.Data, ex.ToString());
                }
            }
            return 0;
        }

        /// <summary>
        /// 插入数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity">将要插入的数据</param>
        /// <returns></returns>
        public static bool IsInsert<T>(T entity) where T : class, new()
        {
            if (IsDataDbConnect)
            {
                try
                {
                    // True when at least one row was affected; a single entity normally yields 1.
                    return Db.Insertable(entity).ExecuteCommand() > 0;
                }
                catch (Exception ex)
                {
                    Log.Error(LogModule.Data, ex.ToString());
                }
            }
            return false;
        }

        /// <summary>
        /// 插入数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity">将要插入的数据</param>
        /// <returns>返回插入的数据，出错则返回null</returns>
        public static T Insert<T>(T entity) where T : class, new()
        {
            if (IsDataDbConnect)
            {
                try
                {
                    // The affected-row count is ignored: the same instance is handed back whenever
                    // no exception occurs, and null when the database was unreachable or the
                    // insert threw.
                    Db.Insertable(entity).ExecuteCommand();
                    return entity;
                }
                catch (Exception ex)
                {
                    Log.Error(LogModule.Data, ex.ToString());
                }
            }
            return default(T);
        }

        /// <summary>
        /// 插入多个值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity">要添加的实体类列表</param>
        /// <returns>插入成功的实体个数</returns>
        public static int Insert<T>(List<T> entity) where T : class, new()
        {
            if (IsDataDbConnect)
            {
                try
                {
                    // Returns the affected-row count of the batch; for a list of 3 entities a full
                    // success gives 3, a failure 0.
                    return Db.Insertable(entity).ExecuteCommand();
                }
                catch (Exception ex)
                {
                    Log.Error(LogModule.Data, ex.ToString());
                }
            }
            return 0;
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity">实体类</param>
        /// <returns></returns>
        public static bool IsUpdate<T>(T entity) where T : class, new()
        {
            if (IsDataDbConnect)
            {
                try
                {
                    // Updateable(entity) matches the row by the primary key declared on the
                    // entity; false when no row has that key.
                    return Db.Updateable(entity).ExecuteCommand() > 0;
                }
                catch (Exception ex)
                {
                    Log.Error(LogModule.Data, ex.ToString());
                }
            }
            return false;
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="columns">要更新的列表达式</param>
        /// <param name="whereExpression">查询的列表达式</param>
        /// <returns></returns>
        public static bool Update<T>(Expression<Func<T, T>> columns, Expression<Func<T, bool>> whereExpression) where T : class, new()
        {
            if (IsDataDbConnect)
            {
                try
                {
                    // SimpleClient.Update sets only the members assigned in the columns
                    // member-init expression, on every row matching whereExpression, and reports
                    // true when any row changed.
                    return new SimpleClient<T>(Db).Update(columns, whereExpression);
                }
                catch (Exception ex)
                {
                    Log.Error(LogModule.Data, ex.ToString());
                }
            }
            return false;
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity">要更新的数据</param>
        /// <returns>更新完成后的数据，出错则返回null</returns>
        public static T Update<T>(T entity) where T : class, new()
        {
            if (IsDataDbConnect)
            {
                try
                {
                    // As with Insert, the affected-row count is discarded, so an update that
                    // matched no row still returns the entity.
                    Db.Updateable(entity).ExecuteCommand();
                    return entity;
                }
                catch (Exception ex)
                {
                    Log.Error(LogModule.Data, ex.ToString());
                }
            }
            return default(T);
        }

        /// <summary>
        /// 更新多个值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entities">要更新的实体类列表</param>
        /// <returns>更新成功的实体个数</returns>
        public static int Update<T>(List<T> entities) where T : class, new()
        {
            int iResult = 0;
            // An empty list returns 0 before any database work; a null list throws
            // NullReferenceException here because this check is outside the try.
            if (entities.Count < 1) return iResult;
            if (!IsDataDbConnect) return iResult;
            try
            {
                // All entities are updated by primary key through one Updateable call; the result
                // is the total affected-row count.
                iResult = Db.Updateable(entities).ExecuteCommand();
            }
            catch (Exception ex)
            {
                Log.Error(LogModule.Data, ex.ToString());
            }
            return iResult;
        }

        /// <summary>
        /// 判断是否存在
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="exp">查询的列表表达式</param>
        /// <returns></returns>
        public static bool Exists<T>(Expression<Func<T, bool>> exp) where T : class, new()
        {
            if (IsDataDbConnect)
            {
                try
                {
                    // Any issues an existence query for the condition; false also covers an
                    // unreachable database or a logged exception.
                    return Db.Queryable<T>().Any(exp);
                }
                catch (Exception ex)
                {
                    Log.Error(LogModule.Data, ex.ToString());
                }
            }
            return false;
        }

        /// <summary>
        /// 查询第一条数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="exp">查询的列表表达式</param>
        /// <returns></returns>
        public static T First<T>(Expression<Func<T, bool>> exp) where T : class, new()
        {
            if (IsDataDbConnect)
            {
                try
                {
                    // Takes the first row matching the condition; on error or disconnection the
                    // caller gets null, which TaskService.GetTask checks before loading steps.
                    return Db.Queryable<T>().First(exp);
                }
                catch (Exception ex)
                {
                    Log.Error(LogModule.Data, ex.ToString());
                }
            }
            return default(T);
        }

        /// <summary>
        /// 根据指定的列表作为条件分组获取
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="exp">分组的列</param>
        /// <returns></returns>
        public static List<T> GroupBy<T>(Expression<Func<T, object>> exp)
        {
            // Unlike most helpers, T has no class constraint here; rows are grouped by the columns
            // in exp, with an empty list on error or disconnection.
            if (IsDataDbConnect)
            {
                try
                {
                    return Db.Queryable<T>().GroupBy(exp).ToList();
                }
                catch (Exception ex)
                {
                    Log.Error(LogModule.Data, ex.ToString());
                }
            }
            return new List<T>();
        }

        /// <summary>
        /// 查询所有数据(带异常抛出的)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static List<T> GetListWithException<T>()
        {
            // No connection check and no catch: any database error propagates, and
            // TaskService.GetAllTaskList passes it on to its own callers.
            return Db.Queryable<T>().ToList();
        }

        /// <summary>
        /// 查询所有数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static List<T> GetList<T>()
        {
            // An empty list comes back both for an empty table and for a failure, so callers
            // cannot tell them apart without the log.
            if (IsDataDbConnect)
            {
                try
                {
                    return Db.Queryable<T>().ToList();
                }
                catch (Exception ex)
                {
                    Log.Error(LogModule.Data, ex.ToString());
                }
            }
            return new List<T>();
        }

        /// <summary>
        /// 查询获取数据(分组)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="exp">表达式</param>
        /// <param name="group">分组的列表达式</param>
        /// <returns></returns>
        public static List<T> GetGroupByList<T>(Expression<Func<T, bool>> exp, Expression<Func<T, object>> group) where T : class, new()
        {
            if (IsDataDbConnect)
            {
                try
                {
                    return Db.Queryable<T>().GroupBy(group).Where(exp).ToList();
                }
                catch (Exception ex)
                {
                    Log.Error(LogModule.Data, ex.ToString());
                }
            }
            return new List<T>();
        }

        /// <summary>
        /// 使用Sql查询语句进行数据的查询
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sql">sql查询语句</param>
        /// <returns></returns>
        public static List<T> GetListBySqlWithException<T>(string sql) where T : class, new()
        {
            // Runs the SQL text as given and maps result columns onto T; errors propagate.
            return Db.Ado.SqlQuery<T>(sql);
        }

        /// <summary>
        /// 使用Sql查询语句进行数据查询
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sql">sql查询语句</param>
        /// <returns></returns>
        public static List<T> GetListBySql<T>(string sql) where T : class, new()
        {
            if (IsDataDbConnect)
            {
                try
                {
                    // The SQL runs exactly as supplied, with no parameters; errors are logged and
                    // an empty list returned.
                    return Db.Ado.SqlQuery<T>(sql);
                }
                catch (Exception ex)
                {
                    Log.Error(LogModule.Data, ex.ToString());
                }
            }
            return new List<T>();
        }

        /// <summary>
        /// 查询获取数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="exp">表达式</param>
        /// <returns></returns>
        public static List<T> GetList<T>(Expression<Func<T, bool>> exp) where T : class, new()
        {
            if (IsDataDbConnect)
            {
                try
                {
                    return Db.Queryable<T>().Where(exp).ToList();
                }
                catch (Exception ex)
                {
                    Log.Error(LogModule.Data, ex.ToString());
                }
            }
            return new List<T>();
        }

        /// <summary>
        /// 查询获取数据条数
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="exp">表达式</param>
        /// <returns></returns>
        public static int GetCount<T>(Expression<Func<T, bool>> exp) where T : class, new()
        {
            if (IsDataDbConnect)
            {
                try
                {
                    return Db.Queryable<T>().Where(exp).Count();
                }
                catch (Exception ex)
                {
                    Log.Error(LogModule.Data, ex.ToString());
                }
            }
            // -1 marks a failure or an unreachable database, distinct from a real count of 0.
            return -1;
        }

        /// <summary>
        /// 使用Sql语句查询获取数据条数
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sql">sql查询语句</param>
        /// <returns></returns>
        public static int GetCountBySql<T>(string sql) where T : class, new()
        {
            if (IsDataDbConnect)
            {
                try
                {
                    // SqlQueryable treats the supplied SQL as the source query and counts the rows
                    // it yields.
                    return Db.SqlQueryable<T>(sql).Count();
                }
                catch (Exception ex)
                {
                    Log.Error(LogModule.Data, ex.ToString());
                }
            }
            return -1;
        }

        /// <summary>
        ///  查询数据（分页查询)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="exp"></param>
        /// <param name="orderExp">排序，一定要有不然报错</param>
        /// <param name="startIndex">开始位置，例如(开始位置的索引) 第一页传1,第二页就传11,第三页21相当于 limit1,20</param>
        /// <param name="count">多少条</param>
        /// <param name="total">总个数</param>
        /// <returns></returns>
        public static List<T> GetPageList<T>(Expression<Func<T, bool>> exp, string orderExp, int startIndex, int count, out int total) where T : class, new()
        {
            // As an out parameter, total must be assigned before any return; it stays 0 on failure
            // or disconnection.
            total = 0;
            if (IsDataDbConnect)
            {
                try
                {
                    // startIndex is 1-based and becomes a page number by integer division: with
                    // count 10, startIndex 1 gives 0/10+1 = 1, 11 gives 2, 21 gives 3, and 15
                    // gives 14/10+1 = 2. A count of 0 throws DivideByZeroException inside the try,
                    // so it is logged and an empty list returned. ToPageList fills total with the
                    // filtered row count.
                    return Db.Queryable<T>()
                         .Where(exp)
                         .OrderBy(orderExp)
                         .ToPageList((startIndex - 1) / count + 1, count, ref total);
                }
                catch (Exception ex)
                {
                    Log.Error(LogModule.Data, ex.ToString());
                }
            }
            return new List<T>();
        }

        /// <summary>
        /// 删除多个值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity">将要删除的实体类列表</param>
        /// <returns>删除成功的实体个数</returns>
        public static int Delete<T>(List<T> entity) where T : class, new()
        {
            int iResult = 0;
            if (!IsDataDbConnect) return iResult;
            try
            {
                // Deletes by the primary keys of the listed entities and returns the affected-row
                // count; 0 on failure or disconnection.
                iResult = Db.Deleteable(entity).ExecuteCommand();
            }
            catch (Exception ex)
            {
                Log.Error(LogModule.Data, ex.ToString());
            }
            return iResult;
        }

        /// <summary>
        /// 删除一个值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity">将要删除的实体类实体</param>
        /// <returns>删除成功的实体个数</returns>
        public static int Delete<T>(T entity) where T : class, new()
        {
            int iResult = 0;
            if (!IsDataDbConnect) return iResult;
            try
            {
                // Returns 1 when a row with this entity's key existed, 0 otherwise.
                iResult = Db.Deleteable(entity).ExecuteCommand();
            }
            catch (Exception ex)
            {
                Log.Error(LogModule.Data, ex.ToString());
            }
            return iResult;
        }

        /// <summary>
        /// 根据条件删除
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="exp">查询条件</param>
        /// <returns></returns>
        public static int Delete<T>(Expression<Func<T, bool>> exp) where T : class, new()
        {
            int iResult = 0;
            if (!IsDataDbConnect) return iResult;
            try
            {
                // Deletes every row matching exp in one statement; the result tells how many went.
                iResult = Db.Deleteable<T>().Where(exp).ExecuteCommand();
            }
            catch (Exception ex)
            {
                Log.Error(LogModule.Data, ex.ToString());
            }
            return iResult;
        }

        /// <summary>
        /// 数据库是否连接
        /// </summary>
        /// <returns></returns>
        public static bool IsConnectDb()
        {
            // Called by the static initializer of IsDataDbConnect, which runs after connectStr is
            // assigned because static field initializers execute in textual order; calling it
            // again later does not update that field.
            try
            {
                // Any cheap round trip proves the connection; the returned time is discarded.
                Db.SqlQueryable<object>(" select NOW() ").ToList();
                return true;
            }
            catch (Exception)
            {
                // Every exception, from a bad connection string to an unreachable server, counts
                // as not connected.
                return false;
            }
        }
    }
}
