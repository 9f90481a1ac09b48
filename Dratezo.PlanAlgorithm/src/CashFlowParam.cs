namespace Dratezo.PlanAlgorithm
{
	/// <summary>
	/// 为现金流理财初始化参数
	/// </summary>
	public class CashFlowParam : AlgorithmParam 
    {

        public double Liquidity { get; set; }

        /// <summary>
        /// Retrieve the money totaloutstanding at any given time during the fund's life.　单位:万元
        /// </summary>
        public double TNA { get; set; }
        /// <summary>
        /// 预计年化收益率
        /// </summary>
        public double ReturnRate { get; set; }
        /// <summary>
        /// 标准差
        /// </summary>
        public double? StdDev { get; set; }



        /// <summary>
        /// 启示年份
        /// </summary>
        public int StartYear { get; set; }

        /// <summary>
        /// 持续年份
        /// </summary>
        public int LiveYear { get; set; }
        /// <summary>
        /// The base is tagged ParameterType.CashFlow before LoadContent runs, so an override can
        /// rely on the type being set.
        /// </summary>
        public CashFlowParam()
            : base(ParameterType.CashFlow)
        {
            LoadContent();
        }

        /// <summary>
        /// Intentionally empty here; properties keep their defaults (zero, or null for StdDev)
        /// until set by the caller.
        /// </summary>
        public override void LoadContent()
        {
        }
    }
}
