using System;
using System.Collections.Generic;
using Dratezo.Tools.DataDictionary;

namespace Dratezo.PlanAlgorithm
{
    /// <summary>
    /// 比例投资：the running liquidity is invested at ReturnRate. Each year earns the return on
    /// the balance at its start, then the year's net cash of the other commands (increLiquitity,
    /// one entry a year from BeginYear) and the return are added. With StdDev set, each year's
    /// rate is drawn from a normal distribution around ReturnRate.
    /// </summary>
    public class InvestCommand : CashFlowCommand
    {
        private static readonly Random _random = new Random();

        public double[] increLiquitity { get; set; }

        /// <summary>
        /// 期初流动资金
        /// </summary>
        public double Liquitity { get; set; }

        public int BeginYear { get; set; }

        /// <summary>
        /// The last year invested, inclusive.
        /// </summary>
        public int LiveYear { get; set; }

        public double ReturnRate { get; set; }

        public double? StdDev { get; set; }

        public InvestCommand(CashItem item)
            : base(item)
        { }

        public override List<CommandResult> GetResult()
        {
            _commandResults = new List<CommandResult>();
            double balance = Liquitity;
            for (int year = BeginYear; year <= LiveYear; year++)
            {
                CommandResult result = new CommandResult();
                result.Year = year;
                result.Cash = balance * GetRate();
                result.commandItem = _commandItem;
                _commandResults.Add(result);
                balance += result.Cash + increLiquitity[year - BeginYear];
            }
            return _commandResults;
        }

        private double GetRate()
        {
            if (StdDev == null)
            {
                return ReturnRate;
            }
            // Box-Muller: a standard normal draw out of two uniform ones.
            double u1, u2;
            lock (_random)
            {
                u1 = 1.0 - _random.NextDouble();
                u2 = _random.NextDouble();
            }
            double normal = Math.Sqrt(-2.0 * Math.Log(u1)) * Math.Cos(2.0 * Math.PI * u2);
            return ReturnRate + StdDev.Value * normal;
        }
    }
}
