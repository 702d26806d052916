/*
 * Reads and writes tasks together with their step rows, joined by TaskID. Readers load tasks
 * through DataContext and then attach steps. GetTask uses one step query for its single task,
 * while the list readers use FormatStepList, which fetches a whole batch's steps in one
 * parameterized IN query. Writers insert tasks and steps in one transaction; DeleteTask removes
 * steps, then the task, without one.
 */
using Pms.DataLibrary.Order;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Pms.DataLibrary.Service
{
    public class TaskService
    {

        /// <summary>
        /// 通过条件及参数获取任务
        /// </summary>
        /// <param name="exp"></param>
        /// <returns></returns>
        public static TaskData GetTask(Expression<Func<TaskData, bool>> exp)
        {
            var task = DataContext.First(exp);
            // Steps load only when a task was found; null means no match, an error or no
            // connection.
            if (task != null)
                task.StepList = DataContext.GetList<StepData>(p => p.TaskID == task.TaskID).OrderBy(z => z.StepID).ToList();
            return task;
        }

        /// <summary>
        /// 带条件的查询任务列表
        /// </summary>
        /// <param name="taskDatas"></param>
        /// <returns></returns>
        public static bool GetTaskList(string strwhere, out List<TaskData> taskDatas)
        {
            // The caller's text becomes the WHERE clause verbatim; true is returned regardless,
            // query errors give an empty list, and an error in the step query of FormatStepList
            // propagates.
            strwhere = "select * from taskinfo where " + strwhere;
            taskDatas = DataContext.GetListBySql<TaskData>(strwhere);
            FormatStepList(taskDatas);
            return true;
        }
        /// <summary>
        /// 查询任务
        /// </summary>
        /// <returns></returns>
        public static bool GetAllTaskList(out List<TaskData> taskDatas)
        {

            // Uses the throwing variant, so a database error surfaces to the caller instead of
            // true with an empty list.
            taskDatas = DataContext.GetListWithException<TaskData>();
            FormatStepList(taskDatas);
            return true;
        }

        /// <summary>
        /// 带条件的查询任务列表
        /// </summary>
        /// <param name="taskDatas"></param>
        /// <returns></returns>
        public static bool GetTaskList(Expression<Func<TaskData, bool>> exp, out List<TaskData> taskDatas)
        {
            taskDatas = DataContext.GetList(exp);
            FormatStepList(taskDatas);
            return true;
        }

        /// <summary>
        /// 整理步骤列表
        /// </summary>
        /// <param name="taskDatas"></param>
        public static void FormatStepList(List<TaskData> taskDatas)
        {
            // Null or empty input returns at once, so an IN clause with nothing in it is never
            // built.
            if (taskDatas != null && taskDatas.Count > 0)
            {
                var taskids = "";
                var parameters = new List<SugarParameter>();
                foreach (var item in taskDatas)
                {
                    if (taskids != "")
                    {
                        taskids = taskids + ",";
                    }
                    // One placeholder per task: for two tasks the SQL becomes select * from
                    // stepinfo where TaskID in (@TaskID0,@TaskID1), each parameter bound to that
                    // task's TaskID.
                    var name = "@TaskID" + parameters.Count;
                    taskids = taskids + name;
                    parameters.Add(new SugarParameter(name, item.TaskID));
                }
                var sql = "select * from stepinfo where TaskID in (" + taskids + ")";
                // Runs on a fresh client with no connection check or catch, so failures propagate.
                var allStepList = DataContext.Db.Ado.SqlQuery<StepData>(sql, parameters);
                // When no task has any step, each StepList is left as it was rather than set to an
                // empty list.
                if (allStepList != null && allStepList.Count > 0)
                {
                    foreach (var item in taskDatas)
                    {
                        item.StepList = allStepList.FindAll(P => P.TaskID == item.TaskID).OrderBy(P => P.StepID).ToList();
                        // Assigned steps are removed so later searches scan fewer rows; if two
                        // tasks share a TaskID, the later one therefore gets an empty list.
                        allStepList.RemoveAll(P => P.TaskID == item.TaskID);
                    }
                }
            }
        }

        /// <summary>
        /// 保存任务信息
        /// </summary>
        /// <param name="taskData"></param>
        /// <returns></returns>
        public static bool SaveTask(TaskData taskData)
        {
            var db = DataContext.Db;
            try
            {
                // A null task writes nothing and still returns true.
                if (taskData != null)
                {
                    db.Ado.BeginTran();
                    if (taskData.StepList != null && taskData.StepList.Count > 0)
                    {
                        db.Insertable(taskData.StepList).ExecuteCommand();
                    }
                    // Steps are inserted before the task; the cast makes the task row use the
                    // TaskInfo mapping.
                    db.Insertable((Models.TaskInfo)taskData).ExecuteCommand();
                    db.Ado.CommitTran();
                }
                return true;
            }
            catch (Exception)
            {
                db.Ado.RollbackTran();
            }
            return false;
        }

        /// <summary>
        /// 删除任务相关信息
        /// </summary>
        /// <param name="taskid"></param>
        public static bool DeleteTask(string taskid)
        {
            try
            {
                // A null or blank ID deletes nothing and returns true.
                if (!string.IsNullOrWhiteSpace(taskid))
                {
                    // Each DataContext.Db is a separate client with no transaction, so if the task
                    // delete throws, the steps stay deleted and false is returned.
                    DataContext.Db.Deleteable<StepData>(P => P.TaskID == taskid).ExecuteCommand();
                    DataContext.Db.Deleteable<TaskData>(P => P.TaskID == taskid).ExecuteCommand();
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// 保存任务列表
        /// </summary>
        /// <param name="taskDatas"></param>
        /// <returns></returns>
        public static bool SaveTaskList(List<TaskData> taskDatas)
        {
            var db = DataContext.Db;
            try
            {
                if (taskDatas != null && taskDatas.Count > 0)
                {
                    // Steps of all tasks are gathered first so the transaction holds two batch
                    // inserts: tasks, then steps.
                    var steps = new List<StepData>();
                    foreach (var item in taskDatas)
                    {
                        if (item.StepList != null && item.StepList.Count > 0)
                        {
                            steps.AddRange(item.StepList);
                        }
                    }
                    db.Ado.BeginTran();
                    db.Insertable(taskDatas).ExecuteCommand();
                    db.Insertable(steps).ExecuteCommand();
                    db.Ado.CommitTran();
                }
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
