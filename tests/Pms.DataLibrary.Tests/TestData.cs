using System.Linq;
using Pms.DataLibrary;
using Pms.DataLibrary.Order;
using Xunit;

// The tests share one database, so they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pms.DataLibrary.Tests
{
    public static class TestData
    {
        /// <summary>
        /// Creates the tables where they are missing and empties the table of T.
        /// </summary>
        public static void Clear<T>() where T : class, new()
        {
            DataContext.CodeFirst();
            DataContext.Delete<T>(p => true);
        }

        public static TaskData Task(string taskId, params int[] stepIds)
        {
            return new TaskData
            {
                TaskID = taskId,
                StepList = stepIds.Select(i => new StepData { ID = taskId + "-" + i, TaskID = taskId, StepID = i }).ToList(),
            };
        }
    }
}
