using System;
using System.ComponentModel;

namespace Dratezo.Tools.DataDictionary
{
    /// <summary>
    /// A member of the client's family, stored as Plans.FamilyMember and in plan XML (1 client, 2
    /// spouse). Child1..Child6 follow in order; the combo lists bind declaration positions 2 and 3
    /// (Client, Sponse).
    /// </summary>
    public enum FamilyMember
    {
        [Description("全部")]
        None = 0,

        [Description("客户")]
        Client = 1,

        [Description("配偶")]
        Sponse = 2,

        [Description("子女一")]
        Child1 = 3,

        [Description("子女二")]
        Child2 = 4,

        [Description("子女三")]
        Child3 = 5,

        [Description("子女四")]
        Child4 = 6,

        [Description("子女五")]
        Child5 = 7,

        [Description("子女六")]
        Child6 = 8
    }
}
