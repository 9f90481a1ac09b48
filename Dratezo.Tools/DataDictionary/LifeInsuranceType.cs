using System;
using System.ComponentModel;

namespace Dratezo.Tools.DataDictionary
{
    /// <summary>
    /// The kind of a life-insurance product, equal to ProductList.ProductTypeId; the combo index is
    /// cast to it, and index 3 is the pension product.
    /// </summary>
    public enum LifeInsuranceType
    {
        [Description("定期寿险")]
        FixedTime = 0,

        [Description("终身寿险")]
        LifeTime = 1,

        [Description("投资型保险")]
        GuaranteeInvest = 2,

        [Description("养老保险")]
        Endowment = 3,

        [Description("两全保险")]
        Mixed = 4
    }
}
