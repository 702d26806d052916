namespace Pms.DataLibrary.Models
{
    /// <summary>
    /// 任务状态
    /// </summary>
    public enum ETaskState
    {
        None = 0,
        //任务添加
        Add,
        //已加载
        Loaded,
        //启动任务
        Start,
        //任务已启动
        Started,
        //正在执行
        Executing,
        //需要完成
        Finish,
        //已完成
        Finished,
        //需要取消
        Cancel,
        //已取消
        Canceled,
        //强制结束
        TerminateTask,
        //需要异常
        Exception,
        //已异常
        Exceptioned,
        //恢复异常
        RecoveryException,
        //等待追加
        WaitAppend,
    }
    /// <summary>
    /// 车单状态
    /// </summary>
    public enum EOrderState
    {
        None = 0,
        Add,
        Start,
        Started,
        //执行完成，但是结果还没有确认
        Finish,
        Finished,
        //需要异常
        Exception,
        //已异常
        Exceptioned,
        //需要取消
        Cancel,
        //已取消
        Cancelled,
        //执行
        Executing
    }

    /// <summary>
    /// Values after Step_Started are numbered implicitly, so Step_Executing is 4 and Step_Finished
    /// is 6; inserting a member shifts every stored value after it.
    /// </summary>
    public enum ESystemStepState
    {
        /// <summary>
        /// 初始状态：任务运输步骤未被Mps发送给AGV
        /// </summary>
        None = 0,
        /// <summary>
        /// Both None and Step_UnSend count as not started in SetSystemStateStart.
        /// </summary>
        Step_UnSend = 1,

        Step_Start = 2,
        Step_Started = 3,
        /// <summary>
        /// 正在执行,任务运输步骤已被MPS发送给AGV
        /// </summary>
        Step_Executing,

        /// <summary>
        /// 运输任务Step执行完成：任务运输步骤已完成
        /// </summary>
        Step_Finish,
        Step_Finished,

        /// <summary>
        /// 执行异常
        /// </summary>
        Step_Exception,
        /// <summary>
        /// 异常完成
        /// </summary>
        Step_Expcepioned,
        RecoveryStep_Exceptioned,
    }

    /// <summary>
    /// AGV执行步骤状态定义
    /// </summary>
    public enum ECarrierStepState
    {
        /// <summary>
        /// 初始状态：AGV未收到步骤指令
        /// </summary>
        None = 0,
        /// <summary>
        /// Members without an explicit value continue from 1, so Carrier_Moving is 2 and
        /// Carrier_OperateFinished is 7; the exception value is fixed at 0xffff so it stays outside
        /// that range.
        /// </summary>
        Carrier_UnSend = 1,
        /// <summary>
        /// AGV正在移动
        /// </summary>
        Carrier_Moving,
        /// <summary>
        /// AGV移动异常
        /// </summary>
        Carrier_MovingException,
        /// <summary>
        /// AGV正在操作
        /// </summary>
        Carrier_Operating,
        /// <summary>
        /// AGV动作完成
        /// </summary>
        Carrier_OperateEnd,
        /// <summary>
        /// AGV动作完成
        /// </summary>
        Carrier_OperateFinish,
        /// <summary>
        /// AGV动作完成
        /// </summary>
        Carrier_OperateFinished,
        /// <summary>
        /// AGV动作异常
        /// </summary>
        Carrier_OperateExpection = 0xffff,
    }
    /// <summary>
    /// AGV执行步骤状态定义
    /// </summary>
    public enum EUserStepState
    {
        /// <summary>
        /// The two fixed high values keep the order-finished and exception states apart from the
        /// numbered sequence, so new states can be added without colliding with them.
        /// </summary>
        None = 0,
        Step_UnSend = 1,
        Step_Start = 2,
        Step_Executing,
        Step_End,
        Step_Finished,
        Step_FinishedOrder = 0xfffe,
        Step_Expection = 0xffff,
    }

    public enum EMidTaskState
    {
         None = 0,
         Add,
         Exception,
         Cancel,
    }

    /// <summary>
    /// 车单号所占空间较大，最后，没有使用状态码
    /// </summary>
    public enum ECarrierOrderFault
    {
        /// <summary>
        /// 默认值
        /// </summary>
        None = 0,
        /// <summary>
        /// 错误的站台异常状态
        /// </summary>
        ErrVertex = 1,
        /// <summary>
        /// These match EErrorCode values minus 50000; ErrStation 2 corresponds to
        /// Carrier_ErrStation 50002, so the two enums must change together.
        /// </summary>
        ErrStation = 2,
        ErrAction = 3,
        /// <summary>
        /// 路径规划失败
        /// </summary>
        PlanningFault = 4,

    }

    /// <summary>
    /// 搬运类型
    /// </summary>
    public enum ECarrierStepType
    {
        None = 0,
        /// <summary>
        /// MoveToStation
        /// </summary>
        MoveToStation = 1,
        /// <summary>
        /// MoveToVertex
        /// </summary>
        MoveToVertex = 2,
        /// <summary>
        /// PlayMusic
        /// </summary>
        PlayMusic = 3,
    }

    /// <summary>
    /// AGV状态
    /// </summary>
    public enum EOrderCarrierState
    {
        /// <summary>
        /// 禁用
        /// </summary>
        None = 0,
        //停止
        Stopping,
        //运行
        Running,
        //任务卡其
        Operation
    }
    /// <summary>
    /// AGV状态
    /// </summary>
    public enum ETaskCarrierState
    {
        /// <summary>
        /// 禁用
        /// </summary>
        None = 0,
        //停止
        Stopping,
        //运行
        Running,
        //任务卡其
        Operation
    }
    /// <summary>
    /// 错误码
    /// </summary>
    public enum EErrorCode
    {
        /// <summary>
        /// 默认值
        /// </summary>
        Default = 0,

        /// <summary>
        /// 错误的站台异常状态
        /// </summary>
        Carrier_ErrVertex = 50001,

        /// <summary>
        /// 错误的站台异常状态
        /// </summary>
        Carrier_ErrStation = 50002,

        /// <summary>
        /// 错误的站台异常状态
        /// </summary>
        Carrier_ErrAction = 50003,

        /// <summary>
        /// 路径规划失败
        /// </summary>
        Carrier_PlanningFault = 50004,
    }

    /// <summary>
    /// 操作类型
    /// </summary>
    public enum EOpName
    {
        //HomingLifter for ForksLifter B01
        Laserlift = 0xff02,
                              //托盘顶升, Top about the pallet lift, for play B01, N01, triple deep laser shelves
        Palletelevator = 0xff1e,
                                   //托盘旋转, Top paletina rotate, for play the B01, T16
        Palletrotate = 0xff28,
                                 //母车和托盘旋转，Pallet rotate machine, for playing the T16
        CarAndPalletrotate = 0xff3c,
        //子车旋转，Children vehicles, revolving platform for playing the T16
        Carrotate = 0xff3d,
        //定位楼层, Location layer, for play B01
        //重叠在移动中
        Locationfloor = 0xff32,
                                 //定位货架层,  Location storage rack layer, for play T16
        Locationrack = 0xff33,
                                 //定位货架层和车体顶升,  Location storage rack layer and the car lift, for play T16
        LocationrackAndlift = 0xff34,
        /// <summary>
        /// Charge does not follow declaration order, since 0xff03 falls between Laserlift and
        /// Palletelevator; these codes are fixed values and do not depend on the position of each
        /// member.
        /// </summary>
        Charge = 0xff03,

    }
}
