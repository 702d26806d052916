/*
 * Builds a task from the command line, a task ID followed by one station number per step, and
 * saves it. It then reads the task back, marks its first step started and prints each step's log.
 * Finally it copies the task to history and prints how many history tasks exist.
 */
using System;
using System.Collections.Generic;
using Pms.DataLibrary;
using Pms.DataLibrary.Carrier;
using Pms.DataLibrary.Models;
using Pms.DataLibrary.Order;
using Pms.DataLibrary.Service;

namespace TaskExample
{
    /// <summary>
    /// A caller of the data layer: dotnet run --project examples/TaskExample -- TASKID STATION...
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            DataContext.CodeFirst();
            var taskId = args[0];
            var task = new TaskData { TaskID = taskId, StepList = new List<StepData>() };
            for (int i = 1; i < args.Length; i++)
            {
                var step = new StepData();
                // The CarrierTask is not kept; it sets these values on step, which it wraps and
                // which alone joins the list.
                new CarrierTask(step)
                {
                    // Task "T1" with stations 5 and 7 gives steps "T1-1" at station 5 and "T1-2"
                    // at station 7.
                    ID = taskId + "-" + i,
                    TaskID = taskId,
                    StepID = i,
                    StationID = int.Parse(args[i]),
                    CarrierStepType = ECarrierStepType.MoveToStation,
                    CreateTime = DateTime.Now,
                };
                task.StepList.Add(step);
            }
            Console.WriteLine("SaveTask: " + TaskService.SaveTask(task));

            var saved = TaskService.GetTask(p => p.TaskID == taskId);
            var first = new CarrierTask(saved.StepList[0]);
            Console.WriteLine("SetSystemStateStart: " + first.SetSystemStateStart());
            DataContext.Update(first.GetStepInfo());
            foreach (var step in saved.StepList)
            {
                Console.WriteLine(new CarrierTask(step).GetLog());
            }

            Console.WriteLine("SaveHisTask: " + TaskBookService.SaveHisTask(saved));
            Console.WriteLine("History tasks: " + DataContext.GetCount<HisTaskInfo>(p => true));
        }
    }
}
