namespace Pms.DataLibrary
{
    /// <summary>
    /// Mapper返回值
    /// </summary>
    public enum EDBReturnCode
    {
        /// <summary>
        /// 失败
        /// </summary>
        Error = 0,
        /// <summary>
        /// 返回0行
        /// </summary>
        Failed = 1,
        /// <summary>
        /// 操作成功
        /// </summary>
        Success = 2,

    }

    /// <summary>
    /// 数据存储模式
    /// </summary>
    public enum EDataSaveMode
    {
        /// <summary>
        /// None is implicitly 0 and means that no storage mode has been chosen.
        /// </summary>
        None,
        /// <summary>
        /// SqlLite
        /// </summary>
        SqlLite = 1,
        /// <summary>
        /// Mariadb
        /// </summary>
        Mariadb = 2,
    }
}
