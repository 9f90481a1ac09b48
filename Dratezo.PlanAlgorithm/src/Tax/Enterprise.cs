/*
 * Enterprise income on the company rate table; the configured Rate/Base amount is subtracted
 * before donations and the rate lookup.
 */
using Dratezo.Tools;
namespace Dratezo.PlanAlgorithm.Tax
{
    class Enterprise : IncomeTax
    {
        internal Enterprise(double Income)
            : base(Income, RateType.Company)
        {
            _tType = TaxType.Enterprise;
        }

        internal override double GetIncomeTax()
        {
            var leave_outin = _Param.GetValue<double>("Rate/Base");
            var pretax = Total - leave_outin;
            return TaxAfterDonation(pretax);
        }
    }
}
