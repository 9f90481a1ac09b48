using System;
using System.ComponentModel;

namespace Dratezo.Tools.DataDictionary
{
    /// <summary>
    /// The kind of employer, stored as Client.ClientCompanyType; the template list reads it as a
    /// position.
    /// </summary>
    public enum CompanyType
    {
        [Description("国企")]
        国企 = 0,

        [Description("外企")]
        外企 = 1,

        [Description("民企")]
        民企 = 2,

        [Description("事业单位")]
        事业单位 = 3,

        [Description("机关")]
        机关 = 4
    }
}
