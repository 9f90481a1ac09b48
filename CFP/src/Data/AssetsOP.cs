/*
 * Forwards the saving and updating of assets, liabilities, income and outcome to the
 * AssetLiability and IncomeOutcome business classes. Each update method first stores the given
 * object on the shared ClientData.Get() instance and only then calls a parameterless update. The
 * object therefore has to be in place before that call runs. GetFinancialAsset wraps the business
 * calculation and turns any exception into 0.
 */
using Dratezo.Entity;
using CFP.Utils;
using Dratezo.Business;

namespace CFP.Data
{
    /// <summary>
    /// 资产负债相关操作类。
    /// </summary>
    /// <remarks>不带参数的方法约定使用全局静态实例：ClientData.Get()。</remarks>
    public class AssetsOP
    {
        #region AddNew 新建-----包括一对资产负债
        /// <summary>
        /// 保存资产负债。
        /// </summary>
        public static void SaveAssetLiability(Asset asset, Liability liability)
        {
            AssetLiability.NewAssetLiability(asset, liability);
        }
        #endregion

        #region 修改
        /// <summary>
        /// 更新资产。
        /// </summary>
        public static void UpdateAsset(Asset asset)
        {
            // The parameterless AssetLiability.UpdateAsset takes no argument, so the asset must be
            // stored on the shared instance before the call.
            ClientData.Get().ClientAsset = asset;
            AssetLiability.UpdateAsset();
        }

        /// <summary>
        /// 更新负债。
        /// </summary>
        public static void UpdateLiability(Liability liability)
        {
            ClientData.Get().ClientLiability = liability;
            AssetLiability.UpdateLiabilitiy();
        }
        #endregion

        #region 收入支出
        /// <summary>
        /// 保存收入支出。
        /// </summary>
        public static void SaveIncomeOutcome(Income income, Outcome outcome)
        {
            IncomeOutcome.NewIncomeOutcome(income, outcome);
        }

        /// <summary>
        /// 更新收入。
        /// </summary>
        public static void UpdateIncome(Income income)
        {
            ClientData.Get().ClientIncome = income;
            IncomeOutcome.UpdateIncome();
        }

        /// <summary>
        /// 更新支出。
        /// </summary>
        public static void UpdateOutcome(Outcome outcome)
        {
            ClientData.Get().ClientOutcome = outcome;
            IncomeOutcome.UpdateOutcome();
        }
        #endregion

        /// <summary>
        /// 获得客户当前的资产计算总额
        /// </summary>
        public static double GetFinancialAsset()
        {

            try
            {
                return AssetLiability.GetFinancialAsset();
            }
            catch
            {
            }
            // Any exception from the calculation is swallowed, so callers cannot tell a failed
            // calculation from a real total of 0.
            return 0;
        }
    }
}
