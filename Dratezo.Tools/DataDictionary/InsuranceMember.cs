using System;
using System.ComponentModel;

namespace Dratezo.Tools.DataDictionary
{
    /// <summary>
    /// The beneficiary of a life insurance, stored as a number in the plan XML (1 the client, as
    /// the default record writes).
    /// </summary>
    public enum InsuranceMember
    {
        [Description("法定")]
        Legal = 0,

        [Description("客户")]
        Client = 1,

        [Description("配偶")]
        Sponse = 2,

        [Description("子女")]
        Children = 3
    }
}
