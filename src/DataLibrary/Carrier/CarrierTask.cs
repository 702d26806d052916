/*
 * Wraps one StepInfo object and exposes its fields as properties, adding a few state helpers and a
 * log formatter. Each property, including the three OpParam properties (which map to Param1 to
 * Param3), reads and writes straight through to the wrapped StepInfo. The wrapper keeps no copy of
 * its own, so a change made through the wrapper shows up in the object GetStepInfo returns, and
 * the reverse. SetSystemStateStart is the one method with a rule: it moves a step into
 * Step_Executing only from None or Step_UnSend, and it stamps StartTime when it does. GetLog
 * flattens the identifiers, behaviours and all three state enums into a single line.
 */
using Pms.DataLibrary.Models;

namespace Pms.DataLibrary.Carrier
{
    /// <summary>
    /// 任务
    /// </summary>
    public class CarrierTask
    {
        /// <summary>
        /// The parameterless constructor wraps a new StepInfo.
        /// </summary>
        public CarrierTask() : this(new StepInfo()) { }
        /// <summary>
        /// Like every property below, ID has no backing field of its own, so reading it always
        /// reflects the current value in baseStep.
        /// </summary>
        public string ID
        {
            get
            {
                return baseStep.ID;
            }
            set
            {
                baseStep.ID = value;
            }
        }
        /// <summary>
        /// 运输Id
        /// </summary>
        public int StepID
        {
            get
            {
                return baseStep.StepID;
            }
            set
            {
                baseStep.StepID = value;
            }
        }
        public string TaskID
        {
            get
            {
                return baseStep.TaskID;
            }
            set
            {
                baseStep.TaskID = value;
            }
        }
        public string NextStepID
        {
            get
            {
                return baseStep.NextStepID;
            }
            set
            {
                baseStep.NextStepID = value;
            }
        }

        public bool IsLastStep
        {
            get
            {
                return baseStep.IsLastStep;
            }
            set
            {
                baseStep.IsLastStep = value;
            }
        }

        public bool EndingFlag
        {
            get
            {
                return baseStep.EndingFlag;
            }
            set
            {
                baseStep.EndingFlag = value;
            }
        }

        public ECarrierStepType CarrierStepType
        {
            get
            {
                return baseStep.CarrierStepType;
            }
            set
            {
                baseStep.CarrierStepType = value;
            }
        }
        public ECarrierStepState CarrierStepState
        {
            get
            {
                return baseStep.CarrierStepState;
            }
            set
            {
                baseStep.CarrierStepState = value;
            }
        }
        public ESystemStepState SystemStepState
        {
            get
            {
                return baseStep.SystemStepState;
            }
            set
            {
                baseStep.SystemStepState = value;
            }
        }
        public EUserStepState UserStepState
        {
            get
            {
                return baseStep.UserStepState;
            }
            set
            {
                baseStep.UserStepState = value;
            }
        }

        /// <summary>
        /// 仓库Id
        /// </summary>
        public string WareHouseID
        {
            get
            {
                return baseStep.WareHouseID;
            }
            set
            {
                baseStep.WareHouseID = value;
            }
        }
        public int StationID
        {
            get
            {
                return baseStep.StationID;
            }
            set
            {
                baseStep.StationID = value;
            }
        }
        /// <summary>
        /// VertexID
        /// </summary>
        public int VertexID
        {
            get
            {
                return baseStep.VertexID;
            }
            set
            {
                baseStep.VertexID = value;
            }
        }
        /// <summary>
        /// MusicID
        /// </summary>
        public int MusicID
        {
            get
            {
                return baseStep.MusicID;
            }
            set
            {
                baseStep.MusicID = value;
            }
        }
        /// <summary>
        /// AgvBehavior
        /// </summary>
        public int AgvBehavior
        {
            get
            {
                return baseStep.AgvBehavior;
            }
            set
            {
                baseStep.AgvBehavior = value;
            }
        }
        /// <summary>
        /// PmsBehavior
        /// </summary>
        public int PmsBehavior
        {
            get
            {
                return baseStep.PmsBehavior;
            }
            set
            {
                baseStep.PmsBehavior = value;
            }
        }
        public System.DateTime CreateTime
        {
            get
            {
                return baseStep.CreateTime;
            }
            set
            {
                baseStep.CreateTime = value;
            }
        }
        public System.DateTime StartTime
        {
            get
            {
                return baseStep.StartTime;
            }
            set
            {
                baseStep.StartTime = value;
            }
        }

        public System.DateTime ActualEndTime
        {
            get
            {
                return baseStep.ActualEndTime;
            }
            set
            {
                baseStep.ActualEndTime = value;
            }
        }
        public System.DateTime ExpectedEndTime
        {
            get
            {
                return baseStep.ExpectedEndTime;
            }
            set
            {
                baseStep.ExpectedEndTime = value;
            }
        }
        public bool SendSignalSuccess
        {
            get
            {
                return baseStep.SendSignalSuccess;
            }
            set
            {
                baseStep.SendSignalSuccess = value;
            }
        }
        public int SendSignalFailTimes
        {
            get
            {
                return baseStep.SendSignalFailTimes;
            }
            set
            {
                baseStep.SendSignalFailTimes = value;
            }
        }
        public System.DateTime LastSendSignalTime
        {
            get
            {
                return baseStep.LastSendSignalTime;
            }
            set
            {
                baseStep.LastSendSignalTime = value;
            }
        }

        public int ErrorCode
        {
            get
            {
                return baseStep.ErrorCode;
            }
            set
            {
                baseStep.ErrorCode = value;
            }
        }


        public bool StepCanRun
        {
            get
            {
                return baseStep.StepCanRun;
            }
            set
            {
                baseStep.StepCanRun = value;
            }
        }

        public bool AgvIsCanLeave
        {
            get
            {
                return baseStep.AgvIsCanLeave;
            }
            set
            {
                baseStep.AgvIsCanLeave = value;
            }
        }

        public bool RemoveBinding
        {
            get
            {
                return baseStep.RemoveBinding;
            }
            set
            {
                baseStep.RemoveBinding = value;
            }
        }


        /// <summary>
        /// OpParam1 to OpParam3 expose StepInfo's Param1 to Param3 under different names. GetLog
        /// prints them right after AgvBehavior, as the bracketed group
        /// [AgvBehavior-OpParam1-OpParam2-OpParam3].
        /// </summary>
        public int OpParam1
        {
            get
            {
                return baseStep.Param1;
            }
            set
            {
                baseStep.Param1 = value;
            }
        }
        public int OpParam2
        {
            get
            {
                return baseStep.Param2;
            }
            set
            {
                baseStep.Param2 = value;
            }
        }
        public int OpParam3
        {
            get
            {
                return baseStep.Param3;
            }
            set
            {
                baseStep.Param3 = value;
            }
        }

        public string StepMoveName
        {
            get
            {
                return baseStep.StepMoveName;
            }

            set
            {
                baseStep.StepMoveName = value;
            }
        }

        /// <summary>
        /// This is the only storage behind every property. It is assigned only in the constructor,
        /// so a task stays bound to the same StepInfo for its whole life.
        /// </summary>
        private StepInfo baseStep;
        /// <summary>
        /// Stores the reference that is passed in, not a copy of it. The parameterless constructor
        /// chains here with a fresh StepInfo.
        /// </summary>
        public CarrierTask(StepInfo step)
        {
            baseStep = step;
        }

        /// <summary>
        /// Changes only UserStepState. SystemStepState and CarrierStepState keep whatever values
        /// they had.
        /// </summary>
        public void SetUserStepFinished()
        {
            UserStepState = EUserStepState.Step_Finished;
        }
        /// <summary>
        /// Sets Carrier_OperateFinished, the last of the three "action finished" values
        /// (OperateEnd, OperateFinish, OperateFinished). Only CarrierStepState is touched.
        /// </summary>
        public void SetCarrierStepFinished()
        {
            CarrierStepState = ECarrierStepState.Carrier_OperateFinished;
        }


        public bool NeedUpdateDB()
        {
            return true;
        }
        /// <summary>
        /// Returns the wrapped instance itself, so writes made to the returned object change this
        /// task's property values too.
        /// </summary>
        public StepInfo GetStepInfo()
        {
            return baseStep;
        }

        /// <summary>
        /// Returns whether this call moved the step into Step_Executing. For example, a step at
        /// Step_UnSend becomes Step_Executing and gets a new StartTime, and the call returns true.
        /// A second call then finds Step_Executing and returns false, leaving StartTime as it was.
        /// </summary>
        public bool SetSystemStateStart()
        {
            // None accepts a step whose system state was never set.
            if (SystemStepState == ESystemStepState.None ||
                SystemStepState == ESystemStepState.Step_UnSend)
            {
                SystemStepState = ESystemStepState.Step_Executing;
                //可能发送失败导致又设置为这个状态，导致开始时间超前
                StartTime = System.DateTime.Now;
                // True is reached only after both the state change and the StartTime stamp have
                // been applied.
                return true;
            }
            // Any other state, such as Step_Finished or Step_Exception, falls through here.
            // Neither SystemStepState nor StartTime is modified in that case.
            return false;
        }

        /// <summary>
        /// Joins two formatted parts. The first part ends with a comma, so the state group follows
        /// it with no extra separator. The enums print by name, and "System" and "User" run
        /// directly into those names. For example, with TaskID T1, StepID 3, WareHouseID W,
        /// StationID 5, PmsBehavior 2, AgvBehavior 1, zero params and default states, the result is
        /// "TaskId=T1,stepId=3,warehouse=W,station=5,behavior=2,AgvBehavior=[1-0-0-0],State=[SystemNone,None,UserNone]".
        /// </summary>
        public string GetLog()
        {
            return string.Format("TaskId={0},stepId={1},warehouse={2},station={3},behavior={4},AgvBehavior=[{5}-{6}-{7}-{8}],",
                TaskID, StepID, WareHouseID, StationID, PmsBehavior, AgvBehavior, OpParam1, OpParam2, OpParam3) +
                string.Format("State=[System{0},{1},User{2}]", SystemStepState, CarrierStepState, UserStepState);
        }
    }
}
