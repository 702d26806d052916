/*
 * Checks that a CarrierTask changes the StepInfo it wraps rather than a copy, that a step starts
 * only once, and that a carrier made without a step keeps one of its own.
 */
using System;
using Pms.DataLibrary.Carrier;
using Pms.DataLibrary.Models;
using Xunit;

namespace Pms.DataLibrary.Tests
{
    public class CarrierTaskTests
    {
        [Fact]
        public void ChangesTheStateOfTheStepItWraps()
        {
            var step = new StepInfo { TaskID = "T", StepID = 2, StationID = 9, WareHouseID = "W", PmsBehavior = 4 };
            var carrier = new CarrierTask(step);

            Assert.True(carrier.SetSystemStateStart());
            Assert.Equal(ESystemStepState.Step_Executing, step.SystemStepState);
            var started = step.StartTime;
            Assert.NotEqual(default(DateTime), started);
            // Starting again returns false and leaves the first StartTime.
            Assert.False(carrier.SetSystemStateStart());
            Assert.Equal(started, step.StartTime);

            carrier.SetUserStepFinished();
            carrier.SetCarrierStepFinished();
            carrier.AgvBehavior = 5;
            carrier.OpParam1 = 1;
            carrier.OpParam2 = 2;
            carrier.OpParam3 = 3;
            Assert.Same(step, carrier.GetStepInfo());
            Assert.Equal((1, 2, 3), (step.Param1, step.Param2, step.Param3));
            // The log lists task, step, warehouse, station and behaviour, then AgvBehavior with
            // the three params, then the system, carrier and user states.
            Assert.Equal("TaskId=T,stepId=2,warehouse=W,station=9,behavior=4,AgvBehavior=[5-1-2-3],"
                + "State=[SystemStep_Executing,Carrier_OperateFinished,UserStep_Finished]", carrier.GetLog());
        }

        [Fact]
        public void StartsAnUnsentStepOfItsOwn()
        {
            var carrier = new CarrierTask { SystemStepState = ESystemStepState.Step_UnSend };
            Assert.True(carrier.SetSystemStateStart());
            Assert.Equal(ESystemStepState.Step_Executing, carrier.GetStepInfo().SystemStepState);
        }
    }
}
