/*
 * Wraps a required PersonInfo and a settable list of TaxItem entries. After-tax totals and
 * strategy selection are passed to TaxFactory, and the optimized results are built by summing each
 * item's AfterTax value. TaxItems must be assigned before the per-type lookup, because that lookup
 * uses the list without a null check.
 */
using System;
using System.Collections.Generic;
using Dratezo.PlanAlgorithm.Tax;

namespace Dratezo.PlanAlgorithm
{
    /// <summary>
    /// 个税分析
    /// </summary>
    public class PersonIncomeTax
    {
        private PersonInfo _PersonInfo;

        private List<TaxItem> _TaxItems;


        public PersonInfo PersonInfo { get { return _PersonInfo; } }

        /// <summary>
        /// The property is write-only, so callers cannot read the list back through this class.
        /// </summary>
        public List<TaxItem> TaxItems { set { _TaxItems = value; } }

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="person"></param>
        public PersonIncomeTax(PersonInfo person)
        {
            // Rejects null up front so the TaxFactory calls always receive a person.
            if (person == null) throw new ArgumentNullException("PersonInfo can't be null!!!");
            _PersonInfo = person;
        }
        /// <summary>
        /// 获取税后收入总合
        /// </summary>
        /// <param name="Deducted">是否扣除六险一金</param>
        /// <returns></returns>
        public double GetTotalAfterTax(bool Deducted)
        {
            return TaxFactory.GetTotalAfterTax(_TaxItems, _PersonInfo, Deducted);
        }
        /// <summary>
        /// 获取税后收入合
        /// </summary>
        /// <param name="taxType">税类型</param>
        /// <param name="Deducted">是否扣除六险一金</param>
        /// <returns></returns>
        public double GetAfterTax(TaxType taxType, bool Deducted)
        {
            return TaxFactory.GetAfterTax(_TaxItems, _PersonInfo, taxType, Deducted);
        }

        /// <summary>
        /// 获取优化后的个税合
        /// </summary>
        /// <returns></returns>
        public double GetAfterStrategy()
        {
            double total = 0;
            if (_TaxItems != null)
            {
                // A null list yields 0. For example, items with AfterTax values of 300 and 200
                // give 500.
                _TaxItems.ForEach(item => { total += item.AfterTax; });
            }

            return total;
        }
        /// <summary>
        /// 获取优化后的特殊类型的个税
        /// </summary>
        /// <param name="taxType"></param>
        /// <returns></returns>
        public double GetAfterStrategy(TaxType taxType)
        {
            double afterTax = 0.0;
            // Only the first item of the given type counts, and if none is found the result stays
            // 0.
            TaxItem item = _TaxItems.Find((t) => { return t.Type == taxType; });
            if (item != null)
            {
                afterTax += item.AfterTax;
            }

            return afterTax;
        }

        /// <summary>
        /// 纳税方式选择
        /// </summary>
        /// <param name="StrategyType"></param>
        /// <returns></returns>
        public double SetTaxStrategy(PersonalTaxStrategyType StrategyType)
        {
            double afterTax = 0;

            // Any exception from TaxFactory is caught and the method returns 0, so a result of 0
            // can mean a failure as well as no tax.
            try
            {
                afterTax = TaxFactory.StrategyByPersonal(_TaxItems, _PersonInfo, StrategyType);
            }
            catch
            {
            }

            return afterTax;
        }


    }


}
