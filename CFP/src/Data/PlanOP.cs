/*
 * Returns a spending-weighted average of three adjustment factors for the client or the spouse. It
 * reads that member's home, entertainment and bring-up totals from IncomeOutcome and weights each
 * factor by its total. The result goes through ToF2 only when IsOK accepts it; otherwise 0 is
 * returned.
 */
using Dratezo.Business;
using Dratezo.Tools;
using DataDictionary = Dratezo.Tools.DataDictionary;
using Dratezo.PlanAlgorithm;
using CFP.Utils;

namespace CFP.Data
{
    public class PlanOP
    {
        //客户消费的调整权重： 1为客户，2为配偶 
        public static double  GetAdjust(DataDictionary.FamilyMember familyType, double homeAdjust, double entertainmentAdjust, double bringupAdjust)
        {
            // A family member that is neither Client nor Sponse skips both branches and keeps this
            // 0.
            double adjust=0f;
            if (familyType == DataDictionary.FamilyMember.Client)
            {
                int home = IncomeOutcome.GetClientHomeTotal();
                int entertainment = IncomeOutcome.GetClientEntertainmentTotal();
                int bringup = IncomeOutcome.GetClientBringupTotal();

                // Each int total is multiplied by a double, so the division is floating point.
                // Example: home 100 at 1.0, entertainment 100 at 0.5, bring-up 0 gives (100 + 50)
                // / 200 = 0.75.
                adjust =((home * homeAdjust + entertainment * entertainmentAdjust + bringup * bringupAdjust) / (home + entertainment + bringup));

            }
            else if (familyType == DataDictionary.FamilyMember.Sponse)
            {
                int home = IncomeOutcome.GetSponseHomeTotal();
                int entertainment = IncomeOutcome.GetSponseEntertainmentTotal();
                int bringup = IncomeOutcome.GetSponseBringupTotal();

                adjust =((home * homeAdjust + entertainment * entertainmentAdjust + bringup * bringupAdjust) / (home + entertainment + bringup));
            }
            // When all totals are zero the division yields NaN, which then is returned as 0 if
            // IsOK rejects it.
            if (adjust.IsOK())
                return adjust.ToF2();
            else
                return 0f;
        }
        
    }
}
