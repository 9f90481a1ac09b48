using System;
using System.ComponentModel;

namespace Dratezo.Tools.DataDictionary
{
    /// <summary>
    /// A person's health, stored as Client.ClientHealth.
    /// </summary>
    public enum Health
    {
        [Description("好")]
        好 = 0,

        [Description("一般")]
        一般 = 1,

        [Description("差")]
        差 = 2
    }
}
