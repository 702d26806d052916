/*
 * Empty SqlSugar entity mapped to the CarrierStep table, declaring no columns.
 */
using SqlSugar;


namespace Pms.Interface.Models
{
    /// <summary>
    /// 作业工单
    /// </summary>
    [SugarTable("CarrierStep")]
    public class CarrierStep
    {
        public CarrierStep() { }
    }
}
