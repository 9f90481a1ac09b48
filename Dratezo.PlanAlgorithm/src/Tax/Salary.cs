/*
 * Taxes salary on the private rate table after subtracting Rate/Base, plus Rate/Fav when the
 * Chinese flag is false.
 */
namespace Dratezo.PlanAlgorithm.Tax
{
    class Salary : IncomeTax
    {
        /// <summary>
        /// 由于本人的户口地或者工作单位的所在地不在中国，额外减除附加费用
        /// </summary>
        private bool _chinese = true;
        /// <summary>
        /// 户口和工作都在中国为true反之为false
        /// </summary>
        internal bool Chinese
        {
            get { return _chinese; }
            set { _chinese = value; }
        }
        internal Salary(double Income, bool isLocal)
            : base(Income, RateType.Private)
        {
            _tType = TaxType.Salary;
            // isLocal sets the same flag the Chinese property exposes, which can still change it
            // before tax is computed.
            _chinese = isLocal;
        }

        internal override double GetIncomeTax()
        {
            var leave_outin = _Param.GetValue<double>("Rate/Base");
            var in_fav = _Param.GetValue<double>("Rate/Fav");
            if (!_chinese)
            {
                leave_outin += in_fav;
            }
            // The result may be negative; GetRate then returns 0 and no tax is due.
            var pretax = Total - leave_outin;
            return TaxAfterDonation(pretax);
        }
    }
}
