/*
 * Maps a task's transport step to stepinfo, and the same columns to hisstepinfo for history. A
 * step points to its task by TaskID and keeps its order in StepID, with three separate states for
 * carrier, system and user.
 */
using SqlSugar;
using System;

namespace Pms.DataLibrary.Models
{
    /// <summary>
    /// 任务运输步骤
    /// </summary>
    [SugarTable("stepinfo")]
    public class StepInfo
    {
        /// <summary>
        /// String key set by the caller, such as the example's task ID, a dash and the step
        /// position.
        /// </summary>
        [SugarColumn(IsPrimaryKey = true)]
        public string ID { get; set; }
        public int StepID { get; set; }
        public string TaskID { get; set; }
        public string NextStepID { get; set; }
        public bool IsLastStep { get; set; }
        public bool EndingFlag { get; set; }
        public ECarrierStepType CarrierStepType { get; set; }
        public ECarrierStepState CarrierStepState { get; set; }
        public ESystemStepState SystemStepState { get; set; }
        public EUserStepState UserStepState { get; set; }
        public string WareHouseID { get; set; }
        public int StationID { get; set; }
        public int VertexID { get; set; }
        public int MusicID { get; set; }
        public int AgvBehavior { get; set; }
        public int PmsBehavior { get; set; }
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// Stays at the DateTime default until SetSystemStateStart, which sets it on the first
        /// start only.
        /// </summary>
        public DateTime StartTime { get; set; }
        public DateTime ActualEndTime { get; set; }
        public DateTime ExpectedEndTime { get; set; }
        public bool SendSignalSuccess { get; set; }
        public int SendSignalFailTimes { get; set; }
        public DateTime LastSendSignalTime { get; set; }
        public int ErrorCode { get; set; }
        public bool StepCanRun { get; set; }
        public bool AgvIsCanLeave { get; set; }
        public bool RemoveBinding { get; set; }
        /// <summary>
        /// Written through a carrier's OpParam1 to OpParam3.
        /// </summary>
        public int Param1 { get; set; }
        public int Param2 { get; set; }
        public int Param3 { get; set; }
        public string StepMoveName { get; set; }
    }

    /// <summary>
    /// 历史任务运输步骤
    /// </summary>
    [SugarTable("hisstepinfo")]
    public class HisStepInfo : StepInfo
    {
    }
}
