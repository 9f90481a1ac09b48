/*
 * A house attachment holding its level, insured amount and steel flag, which
 * PropertyInsurance.GetHouseFee reads to choose a fee rate. Level and IsSteel are fixed at
 * construction, while Amount can change later but must stay non-negative.
 */
using System;

namespace Dratezo.PlanAlgorithm
{
    /// <summary>
    /// 房屋附属物
    /// </summary>
    public class Construction
    {
        private ConstructionLevel _level;
        private double _amount;
        private bool _isSteel;

        public ConstructionLevel Level
        {
            get { return _level; }
        }

        /// <summary>
        /// 保额
        /// </summary>
        public double Amount
        {
            get
            {
                return _amount;
            }
            set
            {
                // Zero is accepted; only negative amounts are rejected.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("Amount can't be less than 0!");
                }
                _amount = value;
            }
        }

        public bool IsSteel
        {
            get { return _isSteel; }
        }

        public Construction(ConstructionLevel level, double amount, bool steeled)
        {
            _level = level;
            // This goes through the property rather than the field, so a negative amount also
            // throws during construction.
            Amount = amount;
            _isSteel = steeled;
        }
    }
}
