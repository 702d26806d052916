/*
 * Exercises the task, task-book and operation services against one shared database, with each test
 * first emptying the tables it checks. xUnit builds a new instance per test, so the constructor
 * empties the task and step tables before every test. Tests that touch other tables clear those
 * tables themselves. Results are read back through DataContext counts and lists, so each assertion
 * checks what the services actually stored rather than what they returned.
 */
using System.Collections.Generic;
using System.Linq;
using Pms.DataLibrary.Models;
using Pms.DataLibrary.Order;
using Pms.DataLibrary.Service;
using Xunit;

namespace Pms.DataLibrary.Tests
{
    public class ServiceTests
    {
        public ServiceTests()
        {
            TestData.Clear<TaskInfo>();
            TestData.Clear<StepInfo>();
        }

        [Fact]
        public void SavesFindsAndDeletesTasks()
        {
            // Steps are given in the order 2, 1 but must come back as 1, 2, so GetTask is expected
            // to return them sorted by StepID.
            Assert.True(TaskService.SaveTask(TestData.Task("T1", 2, 1)));
            var task = TaskService.GetTask(p => p.TaskID == "T1");
            Assert.Equal(new[] { 1, 2 }, task.StepList.Select(p => p.StepID));

            Assert.True(TaskService.SaveTaskList(new List<TaskData> { TestData.Task("T2", 1), TestData.Task("T3", 1, 2, 3) }));
            // GetTaskList takes either a SQL where-clause string or a lambda, and both forms must
            // attach each task's own steps.
            Assert.True(TaskService.GetTaskList("TaskID = 'T3'", out var bySql));
            Assert.Equal(3, Assert.Single(bySql).StepList.Count);
            Assert.True(TaskService.GetTaskList(p => p.TaskID == "T2", out var byExp));
            Assert.Equal("T2-1", Assert.Single(Assert.Single(byExp).StepList).ID);
            Assert.True(TaskService.GetAllTaskList(out var all));
            // T1 has 2 steps, T2 has 1 and T3 has 3, so the full list must carry 2 + 1 + 3 = 6
            // steps.
            Assert.Equal(6, all.Sum(p => p.StepList.Count));

            Assert.True(TaskService.DeleteTask("T3"));
            Assert.Null(TaskService.GetTask(p => p.TaskID == "T3"));
            // Deleting a task must also remove its steps, so no StepData row for T3 may remain.
            Assert.Equal(0, DataContext.GetCount<StepData>(p => p.TaskID == "T3"));
        }

        [Fact]
        public void SaveOfAStoredTaskUndoesItsSteps()
        {
            Assert.True(TaskService.SaveTask(TestData.Task("T1", 1)));
            var again = TestData.Task("T1");
            again.StepList.Add(new StepData { ID = "other", TaskID = "T1", StepID = 2 });
            // Saving T1 again while it is still stored must fail, and the step table must keep
            // only the single step from the first save, so the failed save leaves no new step
            // behind.
            Assert.False(TaskService.SaveTask(again));
            Assert.Equal(1, DataContext.GetCount<StepInfo>(p => true));
        }

        [Fact]
        public void TaskWithoutStepsIsListed()
        {
            // The task is inserted directly with no step rows, so listing must not drop tasks that
            // have no steps.
            DataContext.Insert(new TaskInfo { TaskID = "bare" });
            Assert.True(TaskService.GetTaskList("TaskID = 'bare'", out var tasks));
            Assert.Equal("bare", Assert.Single(tasks).TaskID);
        }

        [Fact]
        public void SaveHisTaskMovesTaskAndStepsToHistory()
        {
            TestData.Clear<HisTaskInfo>();
            TestData.Clear<HisStepInfo>();
            TaskService.SaveTask(TestData.Task("T1", 1, 2));

            Assert.True(TaskBookService.SaveHisTask(TaskService.GetTask(p => p.TaskID == "T1")));
            // After the move, the live task and step tables together hold zero rows, while history
            // holds T1 and both of its steps.
            Assert.Equal(0, DataContext.GetCount<TaskInfo>(p => true) + DataContext.GetCount<StepInfo>(p => true));
            Assert.Equal("T1", Assert.Single(DataContext.GetList<HisTaskData>()).TaskID);
            Assert.Equal(new[] { "T1-1", "T1-2" }, DataContext.GetList<HisStepData>(p => p.TaskID == "T1").Select(p => p.ID).OrderBy(i => i));
        }

        [Fact]
        public void TaskBooksChangeWithTheirTemplates()
        {
            TestData.Clear<TaskBookInfo>();
            TestData.Clear<TemplateInfo>();
            var books = new[] { "G1", "G2", "G3" }.Select(g => new TaskBookInfo { Taskgroup = g }).ToList();
            books.ForEach(p => p.ID = DataContext.InsertReturnIdentity(p));
            var templates = Enumerable.Range(0, 4).Select(i => new TemplateInfo { ID = DataContext.InsertReturnIdentity(new TemplateInfo()) }).ToList();

            // Each service call gets its own template. In the end only book 0, with its group
            // emptied, and template 1, the one passed to the update, remain. So dissolving,
            // deleting a book and deleting a group by name each remove their template, while the
            // update keeps its own.
            books[0].Taskgroup = "";
            Assert.True(TaskBookService.DissolveTaskgroup(new List<TaskBookInfo> { books[0] }, templates.GetRange(0, 1)));
            Assert.Equal("", DataContext.First<TaskBookInfo>(p => p.ID == books[0].ID).Taskgroup);
            books[1].Taskgroup = "G2b";
            Assert.True(TaskBookService.UpdateTaskBookAndTemplates(books[1], templates.GetRange(1, 1)));
            Assert.True(DataContext.Exists<TaskBookInfo>(p => p.Taskgroup == "G2b"));
            Assert.True(TaskBookService.DeleteTaskBookAndTemplates(books[1], templates.GetRange(2, 1)));
            Assert.True(TaskBookService.DeleteTaskgroupName("G3", templates.GetRange(3, 1)));

            Assert.Equal(books[0].ID, Assert.Single(DataContext.GetList<TaskBookInfo>()).ID);
            Assert.Equal(templates[1].ID, Assert.Single(DataContext.GetList<TemplateInfo>()).ID);
        }

        [Fact]
        public void OperationRulesGoWithTheirTemplatesAndGroups()
        {
            TestData.Clear<OperateInfo>();
            TestData.Clear<TemplateInfo>();
            TestData.Clear<WarehouseGroupInfo>();
            DataContext.Insert(new List<OperateInfo> { new OperateInfo { ID = "R1" }, new OperateInfo { ID = "R2" } });
            DataContext.Insert(new List<WarehouseGroupInfo> { new WarehouseGroupInfo { OperationName = "op1" }, new WarehouseGroupInfo { OperationName = "op2" } });
            var templates = Enumerable.Range(0, 2).Select(i => new TemplateInfo { ID = DataContext.InsertReturnIdentity(new TemplateInfo()) }).ToList();

            // UpdateBoth keeps rule R2 and both templates. DeleteBoth on R1 then removes that
            // rule, template 0 and the warehouse group named op1, leaving exactly one of each.
            Assert.True(OperateService.UpdateBoth(new OperateInfo { ID = "R2" }, templates));
            Assert.True(OperateService.DeleteBoth("R1", templates.GetRange(0, 1), "op1"));
            Assert.Equal("R2", Assert.Single(DataContext.GetList<OperateInfo>()).ID);
            Assert.Equal(templates[1].ID, Assert.Single(DataContext.GetList<TemplateInfo>()).ID);
            Assert.Equal("op2", Assert.Single(DataContext.GetList<WarehouseGroupInfo>()).OperationName);
        }
    }
}
