using System;
using System.Collections.Generic;
using System.Linq;
using Dratezo.Entity;

namespace Dratezo.Business
{
    /// <summary>
    /// 财富模拟: the client's liquidity by age under random investment returns, before planning (no
    /// plans) or with a project's plans.
    /// </summary>
    public class FortuneSimulate
    {
        private readonly PlanCalc _calc;
        private List<List<double>> _results = new List<List<double>>();

        public FortuneSimulate()
        {
            _calc = new PlanCalc(new List<Plan>());
        }

        public FortuneSimulate(int projectId)
        {
            _calc = new PlanCalc(PlanDAL.GetClientPlans(projectId));
        }

        public static List<Project> GetProjectList(Guid clientId)
        {
            return PlanDAL.GetProjectList(clientId);
        }

        /// <summary>
        /// Runs simulateTimes paths and ranks them at every age, so that GetCashList(1) is the lowest
        /// result of each age and GetCashList(simulateTimes) the highest.
        /// </summary>
        public void DoCalc(int simulateTimes)
        {
            List<List<double>> paths = new List<List<double>>();
            for (int i = 0; i < simulateTimes; i++)
                paths.Add(_calc.GetRandomCashList());
            _results = paths.Select(p => new List<double>()).ToList();
            for (int year = 0; paths.Count > 0 && year < paths[0].Count; year++)
            {
                List<double> ranked = paths.Select(p => p[year]).OrderBy(v => v).ToList();
                for (int i = 0; i < ranked.Count; i++)
                    _results[i].Add(ranked[i]);
            }
        }

        /// <summary>
        /// The index-th result (1-based) of the last DoCalc.
        /// </summary>
        public List<double> GetCashList(int index)
        {
            return new List<double>(_results[index - 1]);
        }

        /// <summary>
        /// 方案评语: saved with the client's comment.
        /// </summary>
        public void SetPlanComment(string comment)
        {
            ClientData data = ClientData.Get();
            ClientComment current = ClientCommentDAL.GetClientComment(data.ClientInfo.ClientId);
            if (current == null)
            {
                current = new ClientComment { ClientId = data.ClientInfo.ClientId, PlanComment = comment };
                ClientCommentDAL.NewClientComment(current);
            }
            else
            {
                current.PlanComment = comment;
                ClientCommentDAL.UpdateClientComment(current);
            }
            data.ClientComment = current;
        }
    }
}
