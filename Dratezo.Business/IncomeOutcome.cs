using System;
using Dratezo.Entity;

namespace Dratezo.Business
{
    /// <summary>
    /// 收入支出：保存当前客户的收入和支出，以及各项年合计。
    /// 列的前缀：H 客户（丈夫栏，月），W 配偶（妻子栏，月），Family 家庭（年）。
    /// </summary>
    public class IncomeOutcome
    {
        /// <summary>
        /// Each item joins a prefix to form a property name, e.g. "Family"+"Salary" gives
        /// FamilySalary. Renaming a column breaks Sum at run time.
        /// </summary>
        private static readonly string[] IncomeItems = { "Salary", "Rental", "Labor", "Invest" };
        /// <summary>家庭生活（日常开销）</summary>
        private static readonly string[] HomeItems = { "Diet", "Tel", "Parking", "BusGas", "Maintanance", "HomeSupply" };
        /// <summary>休闲娱乐</summary>
        private static readonly string[] EntertainmentItems = { "Cloth", "Entertainment", "Tourism", "Eat" };
        /// <summary>养育赡养</summary>
        private static readonly string[] BringupItems = { "Parenting", "Elder", "Education", "Gift" };
        /// <summary>
        /// These items belong to no spending group and are counted only in GetTotalOutcome.
        /// </summary>
        private static readonly string[] OtherOutcomeItems = { "Bank", "Insurance", "MInsurance", "PInsurance" };

        /// <summary>
        /// Stores a new income and outcome pair; they become the current client's.
        /// </summary>
        public static void NewIncomeOutcome(Income income, Outcome outcome)
        {
            // Stored first; the cached pair is replaced only when the insert does not throw.
            IncomeOutcomeDAL.NewIncomeOutcome(income, outcome);
            ClientData.Get().ClientIncome = income;
            ClientData.Get().ClientOutcome = outcome;
        }

        public static void UpdateIncome()
        {
            IncomeOutcomeDAL.UpdateIncome(ClientData.Get().ClientIncome);
        }

        public static void UpdateOutcome()
        {
            IncomeOutcomeDAL.UpdateOutcome(ClientData.Get().ClientOutcome);
        }

        /// <summary>
        /// 家庭年收入。
        /// </summary>
        public static double GetTotalIncome()
        {
            return Sum(ClientData.Get().ClientIncome, "Family", IncomeItems);
        }

        /// <summary>
        /// 家庭年支出。
        /// </summary>
        public static double GetTotalOutcome()
        {
            // Family columns are already yearly, so there is no ×12 here, unlike the H and W
            // totals.
            return GetHomeTotal() + GetEntertainmentTotal() + GetBringupTotal() + Sum(ClientData.Get().ClientOutcome, "Family", OtherOutcomeItems);
        }

        public static int GetHomeTotal() { return Sum(ClientData.Get().ClientOutcome, "Family", HomeItems); }
        public static int GetEntertainmentTotal() { return Sum(ClientData.Get().ClientOutcome, "Family", EntertainmentItems); }
        public static int GetBringupTotal() { return Sum(ClientData.Get().ClientOutcome, "Family", BringupItems); }

        // 客户、配偶的年合计：月支出 × 12
        public static int GetClientHomeTotal() { return Sum(ClientData.Get().ClientOutcome, "H", HomeItems) * 12; }
        public static int GetClientEntertainmentTotal() { return Sum(ClientData.Get().ClientOutcome, "H", EntertainmentItems) * 12; }
        public static int GetClientBringupTotal() { return Sum(ClientData.Get().ClientOutcome, "H", BringupItems) * 12; }
        public static int GetSponseHomeTotal() { return Sum(ClientData.Get().ClientOutcome, "W", HomeItems) * 12; }
        public static int GetSponseEntertainmentTotal() { return Sum(ClientData.Get().ClientOutcome, "W", EntertainmentItems) * 12; }
        public static int GetSponseBringupTotal() { return Sum(ClientData.Get().ClientOutcome, "W", BringupItems) * 12; }

        /// <summary>
        /// Sum of the int columns prefix+item of source; 0 when there is no record.
        /// </summary>
        internal static int Sum(object source, string prefix, params string[] items)
        {
            // Every column must exist and be an int. A missing property throws, and so does
            // another type.
            int total = 0;
            if (source != null)
                foreach (string item in items)
                    total += (int)source.GetType().GetProperty(prefix + item).GetValue(source, null);
            return total;
        }
    }
}
