/*
 * Exercises DataContext against a MySQL database named pmsv4: table creation, insert, read, update
 * and delete, paging, grouping, raw SQL, and what a failing call returns. Most tests first empty
 * the tables they touch with TestData.Clear, so the counts they assert cover only rows they made.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pms.DataLibrary.Models;
using Xunit;

namespace Pms.DataLibrary.Tests
{
    public class DataContextTests
    {
        [Fact]
        public void CodeFirstCreatesEveryTableAndRunsAgain()
        {
            Assert.True(DataContext.IsDataDbConnect);
            // A second CodeFirst on tables that already exist must also succeed.
            DataContext.CodeFirst();
            DataContext.CodeFirst();
            var tables = "select table_name from information_schema.tables where table_schema = 'pmsv4' and table_name in "
                + "('midtaskinfo', 'taskinfo', 'histaskinfo', 'orderinfo', 'hisorderinfo', 'stepinfo', 'hisstepinfo', 'templateinfo', "
                + "'taskbookinfo', 'warehouseinfo', 'warehousegroupinfo', 'operateinfo', 'reporturlinfo', 'stationidrelatedinfo')";
            // One row for each of the 14 table names listed, all in schema pmsv4.
            Assert.Equal(14, DataContext.GetCountBySql<object>(tables));
        }

        [Fact]
        public void StoresAndFinds()
        {
            TestData.Clear<TaskBookInfo>();
            TestData.Clear<OperateInfo>();
            DataContext.Insert(new TaskBookInfo { Taskgroup = "A" });
            // IsInsert reports success as a bool; the list Insert returns the number of rows, here
            // 2.
            Assert.True(DataContext.IsInsert(new TaskBookInfo { Taskgroup = "B" }));
            Assert.Equal(2, DataContext.Insert(new List<TaskBookInfo> { new TaskBookInfo { Taskgroup = "C" }, new TaskBookInfo { Taskgroup = "C" } }));
            var id = DataContext.InsertReturnIdentity(new TaskBookInfo { Taskgroup = "D" });
            // OperateInfo's string key is not numbered by the database, so 0 comes back, yet the
            // row is stored, as checked below.
            Assert.Equal(0, DataContext.InsertReturnIdentity(new OperateInfo { ID = "not numbered" }));

            Assert.Equal("D", DataContext.First<TaskBookInfo>(p => p.ID == id).Taskgroup);
            Assert.Null(DataContext.First<TaskBookInfo>(p => p.Taskgroup == "Z"));
            Assert.True(DataContext.Exists<TaskBookInfo>(p => p.Taskgroup == "A"));
            Assert.False(DataContext.Exists<TaskBookInfo>(p => p.Taskgroup == "Z"));
            Assert.Equal(2, DataContext.GetList<TaskBookInfo>(p => p.Taskgroup == "C").Count);
            // A, B, two C and D make 5; the OperateInfo row is in another table.
            Assert.Equal(5, DataContext.GetCount<TaskBookInfo>(p => true));
            Assert.True(DataContext.Exists<OperateInfo>(p => p.ID == "not numbered"));
        }

        [Fact]
        public void Changes()
        {
            TestData.Clear<TaskBookInfo>();
            var a = new TaskBookInfo { Taskgroup = "A" };
            var b = new TaskBookInfo { Taskgroup = "B" };
            // The new keys are written back to the objects because updates find rows by primary
            // key.
            a.ID = DataContext.InsertReturnIdentity(a);
            b.ID = DataContext.InsertReturnIdentity(b);

            a.Taskgroup = "A2";
            Assert.True(DataContext.IsUpdate(a));
            b.Taskgroup = "B2";
            DataContext.Update(b);
            Assert.Equal("B2", DataContext.First<TaskBookInfo>(p => p.ID == b.ID).Taskgroup);
            a.Taskgroup = "A3";
            b.Taskgroup = "B3";
            Assert.Equal(2, DataContext.Update(new List<TaskBookInfo> { a, b }));
            Assert.True(DataContext.Update<TaskBookInfo>(p => new TaskBookInfo { Taskgroup = "C" }, p => p.ID == a.ID));
            // No row has ID -1, so nothing changes and the call gives false.
            Assert.False(DataContext.Update<TaskBookInfo>(p => new TaskBookInfo { Taskgroup = "C" }, p => p.ID == -1));

            // a ends as C from the expression update, while b keeps B3.
            Assert.Equal(new[] { "B3", "C" }, DataContext.GetList<TaskBookInfo>().Select(p => p.Taskgroup).OrderBy(g => g));
        }

        [Fact]
        public void Removes()
        {
            TestData.Clear<TaskBookInfo>();
            var books = new[] { "A", "B", "C", "D", "D", "E" }.Select(g => new TaskBookInfo { Taskgroup = g }).ToList();
            books.ForEach(p => p.ID = DataContext.InsertReturnIdentity(p));

            Assert.Equal(1, DataContext.Delete(books[0]));
            Assert.Equal(2, DataContext.Delete(new List<TaskBookInfo> { books[1], books[2] }));
            // Deleting by condition removes both D rows, leaving only E.
            Assert.Equal(2, DataContext.Delete<TaskBookInfo>(p => p.Taskgroup == "D"));
            Assert.Equal("E", Assert.Single(DataContext.GetList<TaskBookInfo>()).Taskgroup);
        }

        [Fact]
        public void PagesGroupsAndReadsSql()
        {
            TestData.Clear<StepInfo>();
            var steps = Enumerable.Range(1, 25).Select(i => new StepInfo { ID = "P" + i, TaskID = "P", StepID = i }).ToList();
            steps.Add(new StepInfo { ID = "Q30", TaskID = "Q", StepID = 30 });
            // 25 steps of task P numbered 1 to 25, and two of task Q numbered 30 and 31.
            steps.Add(new StepInfo { ID = "Q31", TaskID = "Q", StepID = 31 });
            DataContext.Insert(steps);

            var page = DataContext.GetPageList<StepInfo>(p => p.TaskID == "P", "StepID desc, ID", 11, 10, out var total);
            // By StepID descending the P steps run 25 down to 1; the expected page, 15 down to 6,
            // is rows 11 to 20 of that order, while total counts all 25 matches.
            Assert.Equal(Enumerable.Range(6, 10).Reverse(), page.Select(p => p.StepID));
            Assert.Equal(25, total);

            Assert.Equal(new[] { "P", "Q" }, DataContext.GroupBy<StepInfo>(p => p.TaskID).Select(p => p.TaskID).OrderBy(t => t));
            // Only P25, Q30 and Q31 reach StepID 25, giving one row each for P and Q.
            Assert.Equal(2, DataContext.GetGroupByList<StepInfo>(p => p.StepID >= 25, p => p.TaskID).Count);
            Assert.Equal(new[] { 30, 31 }, DataContext.GetListBySql<StepInfo>("select * from stepinfo where TaskID = 'Q' order by StepID").Select(p => p.StepID));
            Assert.Equal(25, DataContext.GetCountBySql<StepInfo>("select * from stepinfo where TaskID = 'P'"));
        }

        [Fact]
        public void FailingCallLogsAndReturnsItsDefault()
        {
            TestData.Clear<OperateInfo>();
            // The first insert succeeds; inserting the same key again must clash.
            Assert.True(DataContext.IsInsert(new OperateInfo { ID = "rule" }));
            var error = new StringWriter();
            var stderr = System.Console.Error;
            // Log.Error writes to standard error, so it is captured here to check the messages.
            System.Console.SetError(error);
            try
            {
                Assert.False(DataContext.IsInsert(new OperateInfo { ID = "rule" }));
                Assert.Null(DataContext.Insert(new OperateInfo { ID = "rule" }));
                // Pointing at a database that does not exist makes the next call fail too.
                DataContext.SetDataBase("pmsv4_missing");
                Assert.Null(DataContext.Update(new TaskBookInfo { Taskgroup = "A" }));
            }
            finally
            {
                // Restoring the database name and standard error keeps later tests working.
                DataContext.SetDataBase("pmsv4");
                System.Console.SetError(stderr);
            }
            Assert.Contains("[Data]", error.ToString());
            // [Data] is the module tag Log.Error prints; Duplicate entry comes from the server's
            // error on the repeated key.
            Assert.Contains("Duplicate entry", error.ToString());
        }
    }
}
