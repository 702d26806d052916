/*
 * Deletes or updates a layout rule together with its templates inside one transaction per method,
 * on a single client taken from DataContext.Db. Any exception rolls back and yields false; success
 * yields true.
 */
using System.Collections.Generic;
using Pms.DataLibrary.Models;

namespace Pms.DataLibrary.Service
{
    public class OperateService
    {
        /// <summary>
        /// 删除作业布局规则及模板信息
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="templateList"></param>
        /// <param name="operateName"></param>
        /// <returns></returns>
        public static bool DeleteBoth(string ID, List<TemplateInfo> templateList, string operateName)
        {
            // This one instance carries the transaction; a fresh DataContext.Db inside would run
            // outside it.
            var db = DataContext.Db;
            try
            {
                db.Ado.BeginTran();
                db.Deleteable<OperateInfo>(p => p.ID == ID).ExecuteCommand();
                db.Deleteable(templateList).ExecuteCommand();
                // Also removes every warehouse group row whose OperationName equals operateName,
                // which may be several.
                db.Deleteable<WarehouseGroupInfo>(p => p.OperationName == operateName).ExecuteCommand();
                db.Ado.CommitTran();
                return true;
            }
            catch
            {
                db.Ado.RollbackTran();
            }
            return false;
        }

        /// <summary>
        /// 修改作业布局规则、模板信息
        /// </summary>
        /// <param name="model"></param>
        /// <param name="templateList"></param>
        /// <returns></returns>
        public static bool UpdateBoth(OperateInfo model, List<TemplateInfo> templateList)
        {
            var db = DataContext.Db;
            try
            {
                db.Ado.BeginTran();
                db.Updateable(model).ExecuteCommand();
                db.Updateable(templateList).ExecuteCommand();
                db.Ado.CommitTran();
                return true;
            }
            catch
            {
                db.Ado.RollbackTran();
            }
            return false;
        }
    }
}
