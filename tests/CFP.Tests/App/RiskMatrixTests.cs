using System;
using CFP.Tests.Data;
using Dratezo.Business;
using Dratezo.Entity;
using Xunit;

namespace CFP.Tests.App
{
    // The questionnaire's recommended mix is the cell of the shipped config\assetallocation.xml whose
    // ranges hold the client's risk capacity and the questionnaire's score, the cell the risk matrix marks.
    [Collection(StandInDatabase.Collection)]
    public class RiskMatrixTests
    {
        [Fact]
        public void TheRecommendedMixIsTheMatrixCellOfBothScores()
        {
            ClientData.PrepareToNewClient();
            ClientData.Get().ClientInfo = new Client { ClientBirth = new DateTime(DateTime.Today.Year - 70, 1, 1) };
            // 5 points for the age, 2 without a home: the first capacity band (0–19).
            Assert.Equal(7, RiskEvaluation.GetRiskCapacity());

            RiskResult careful = RiskEvaluation.CalcResult(0), bold = RiskEvaluation.CalcResult(100);
            Assert.Equal(new[] { 0.10m, 0.30m, 0.55m, 0.05m }, Mix(careful));
            Assert.Equal(new[] { 0.50m, 0.30m, 0.15m, 0.05m }, Mix(bold));
            Assert.Equal(100, bold.RiskAttitude);
        }

        private static decimal[] Mix(RiskResult r)
        {
            return new[] { r.Stock_Default, r.Bond_Default, r.Cash_Default, r.Other_Default };
        }
    }
}
