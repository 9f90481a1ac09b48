/*
 * Prices home property insurance as per-mille rates. The building value in Estate is charged at a
 * rate chosen by the policy type fixed in the constructor, and any attached House adds its own
 * fee. BeTheft only takes effect for Normal policies and Duration only for All policies; setting
 * either on the other type is silently ignored.
 */
using System;
using System.Linq;
using Microsoft.VisualBasic;

namespace Dratezo.PlanAlgorithm
{
    /// <summary>
    /// 家产类保险的基类
    /// </summary>
    public class PropertyInsurance
    {
        private double _estate;
        /// <summary>
        /// 房屋保额
        /// </summary>
        public double Estate { 
            get { 
                return _estate ; 
            }
            set
            {
                if (value < 0)
                {
                    // Zero is allowed, and then only the House fee remains.
                    throw new ArgumentOutOfRangeException("Estate can't be less than 0!");
                }
                _estate = value;
            }
        }
        private PropertyInsuranceYear _duration;
        private PropertyInsuranceType _type;



        /// <summary>
        /// 是否包含房盗险
        /// </summary>
        public bool BeTheft
        {
            get { return _beTheft; }
            set 
            {
                // _beTheft starts as true, so a Normal policy includes theft cover unless it is
                // switched off.
                if (_type == PropertyInsuranceType.Normal)
                {
                    _beTheft = value;
                }
            }
        }

        /// <summary>
        /// AllType房屋保险的时间段。目前暂只支持整时间段的计算
        /// </summary>
        public PropertyInsuranceYear Duration
        {
            get { return _duration; }
            set 
            {
                // For a Normal policy the value is dropped and _duration keeps its default.
                if (_type == PropertyInsuranceType.All)
                {
                    _duration = value;
                }
            }
        }

        /// <summary>
        /// 房屋附属物的保险
        /// </summary>
        public Construction House;
        private bool _beTheft = true;
        public PropertyInsurance(PropertyInsuranceType type)
        {
            _type = type;
        }

        /// <summary>
        /// 得到保险的总费用，包括房屋和盗险
        /// </summary>
        public double GetFee()
        {
            double fee = 0;
            double rate = 0;
            switch (_type)
            {
                case PropertyInsuranceType.Normal:
                    rate = GetNormalRate();
                    break;
                case PropertyInsuranceType.All:
                    rate = GetAllTypeRate();
                    break;
            }
            // Rates are per thousand. For example, an Estate of 500000 on a Normal policy with
            // theft is charged 500000 × 2 / 1000 = 1000.
            fee = this._estate * rate / 1000;
            fee += GetHouseFee();
            return fee;
        }

        private double GetAllTypeRate()
        {
            double rate = 0;
            // A duration matching none of the cases leaves the rate at 0, so only the House fee is
            // charged.
            switch (_duration)
            {
                case PropertyInsuranceYear.One:
                    rate = 3.3;
                    break;
                case PropertyInsuranceYear.Three:
                    rate = 3.0;
                    break;
                case PropertyInsuranceYear.Five:
                    rate = 2.8;
                    break;
            }
            return rate;
        }

        private double GetNormalRate()
        {
            return _beTheft ? 2 : 1;
        }

        private double GetHouseFee()
        {
            double result = 0;
            double rate = 0;
            // With no House, nothing is added.
            if (House != null)
            {
                if (House.IsSteel)
                {
                    rate = 1;
                }
                else
                {
                    // A steel attachment is charged a flat 1 per mille; otherwise the enum's
                    // integer value plus 1 is used. For example, a level whose value is 2 on
                    // 100000 gives a rate of 3 and a fee of 300.
                    rate = (int)House.Level + 1;
                }
                result = House.Amount * rate / 1000;
            }
            return result;
        }
    }
}
