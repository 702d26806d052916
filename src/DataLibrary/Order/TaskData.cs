using Pms.DataLibrary.Models;
using SqlSugar;
using System.Collections.Generic;

namespace Pms.DataLibrary.Order
{
    /// <summary>
    /// 任务及其步骤，存于taskinfo
    /// </summary>
    public class TaskData : TaskInfo
    {
        [SugarColumn(IsIgnore = true)]
        public List<StepData> StepList { get; set; }
    }

    /// <summary>
    /// 步骤，存于stepinfo
    /// </summary>
    public class StepData : StepInfo
    {
    }

    /// <summary>
    /// 历史任务
    /// </summary>
    public class HisTaskData : HisTaskInfo
    {
    }

    /// <summary>
    /// 历史步骤
    /// </summary>
    public class HisStepData : HisStepInfo
    {
    }
}
