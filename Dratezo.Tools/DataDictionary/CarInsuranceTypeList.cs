using System;
using System.ComponentModel;

namespace Dratezo.Tools.DataDictionary
{
    /// <summary>
    /// The car coverages a plan can tick; stored as a comma list of these numbers, read back by
    /// declaration position.
    /// </summary>
    public enum CarInsuranceTypeList
    {
        [Description("车辆损失险")]
        VehicleDamage = 0,

        [Description("第三者责任险")]
        ThirdPartyLiability = 1,

        [Description("车上人员责任险")]
        DriverAndPassengerSeat = 2,

        [Description("车身划痕险")]
        Scratch = 3,

        [Description("全车盗抢险")]
        AllWheelDrive = 4
    }
}
