/*
 * Runs multi-step changes to task books, templates and task history inside one transaction per
 * method, on a single client from DataContext.Db. Each method begins the transaction, runs its
 * statements in order, commits and returns true. Any exception rolls everything back and returns
 * false. SaveHisTask moves a task and its steps from the live tables into the history tables.
 */
using System.Collections.Generic;
using Pms.DataLibrary.Models;
using Pms.DataLibrary.Order;

namespace Pms.DataLibrary.Service
{
    public class TaskBookService
    {
        /// <summary>
        /// 解散任务组
        /// </summary>
        /// <param name="taskbookList"></param>
        /// <param name="templateList"></param>
        /// <returns></returns>
        public static bool DissolveTaskgroup(List<TaskBookInfo> taskbookList, List<TemplateInfo> templateList)
        {
            var db = DataContext.Db;
            try
            {
                db.Ado.BeginTran();
                // Updating the task books and deleting their templates commit together, so a
                // failed delete leaves the books unchanged as well.
                db.Updateable(taskbookList).ExecuteCommand();
                db.Deleteable(templateList).ExecuteCommand();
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
        /// 删除任务组名对应的任务信息和模板信息
        /// </summary>
        /// <param name="model"></param>
        /// <param name="modelList"></param>
        /// <returns></returns>
        public static bool DeleteTaskBookAndTemplates(TaskBookInfo model, List<TemplateInfo> modelList)
        {
            var db = DataContext.Db;
            try
            {
                db.Ado.BeginTran();
                // Entity deletes match by primary key, so model and each template must carry their
                // keys.
                db.Deleteable(model).ExecuteCommand();
                db.Deleteable(modelList).ExecuteCommand();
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
        /// 更新任务信息及其模板信息
        /// </summary>
        /// <param name="model"></param>
        /// <param name="tempmodelList"></param>
        /// <returns></returns>
        public static bool UpdateTaskBookAndTemplates(TaskBookInfo model, List<TemplateInfo> tempmodelList)
        {
            var db = DataContext.Db;
            try
            {
                db.Ado.BeginTran();
                db.Updateable(model).ExecuteCommand();
                db.Updateable(tempmodelList).ExecuteCommand();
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
        /// 删除任务书名及相关模板
        /// </summary>
        /// <param name="Taskgroup"></param>
        /// <param name="templateList"></param>
        /// <returns></returns>
        public static bool DeleteTaskgroupName(string Taskgroup, List<TemplateInfo> templateList)
        {
            var db = DataContext.Db;
            try
            {
                db.Ado.BeginTran();
                // Removes every task book row in that group, not just one.
                db.Deleteable<TaskBookInfo>(p => p.Taskgroup == Taskgroup).ExecuteCommand();
                db.Deleteable(templateList).ExecuteCommand();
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
        /// 保存历史任务
        /// </summary>
        /// <param name="taskData"></param>
        /// <returns></returns>
        public static bool SaveHisTask(TaskData taskData)
        {
            var db = DataContext.Db;
            try
            {
                db.Ado.BeginTran();
                // The history copy is inserted before the live row is deleted, so if the insert
                // throws, the rollback keeps the live task.
                db.Insertable<HisTaskData>(taskData).ExecuteCommand();
                db.Deleteable(taskData).ExecuteCommand();
                // A null or empty step list moves only the task itself.
                if (taskData.StepList != null && taskData.StepList.Count > 0)
                {
                    foreach (var item in taskData.StepList)
                    {
                        // Steps are moved one insert and one delete at a time, so a task with 5
                        // steps issues 10 statements besides the task's own 2.
                        db.Insertable<HisStepData>(item).ExecuteCommand();
                        db.Deleteable(item).ExecuteCommand();
                    }
                }
                db.Ado.CommitTran();
                return true;
            }
            catch
            {
                db.Ado.RollbackTran();
                return false;
            }
        }
    }
}
