using System;
using System.Collections.Generic;
using Dratezo.Entity;

namespace Dratezo.Business
{
    /// <summary>
    /// 方案管理: the client's saved projects (plan sets).
    /// </summary>
    public class ProjectManager
    {
        public static List<Project> GetProjectList(Guid clientId)
        {
            return PlanDAL.GetProjectList(clientId);
        }

        public static void DeleteProject(int projectId)
        {
            PlanDAL.DeleteClientProject(projectId);
        }

        /// <summary>
        /// Makes the project's plans the current client's plan groups and recalculates.
        /// </summary>
        public static void LoadProject(int projectId)
        {
            ClientData.Get().LoadPlans(PlanDAL.GetClientPlans(projectId));
            ClientData.DoCalc();
        }

        /// <summary>
        /// A client without projects is calculated without plans: only its own incomes and outcomes.
        /// </summary>
        public static void LoadNoProjectData()
        {
            ClientData.Get().LoadPlans(new List<Plan>());
            ClientData.DoCalc();
        }
    }
}
