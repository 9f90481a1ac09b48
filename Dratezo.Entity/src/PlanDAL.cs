/*
 * Loads, saves and deletes a client's plans and the projects that group them. SaveClientPlans
 * inserts the plans it is given as new rows and creates a new project linking them to the client's
 * remaining plans, all in one transaction. Projects are deleted, marked final or listed through
 * stored procedures and plain queries. Each method opens its own context from DbFactory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using System.Data.Common;
using   Dratezo.Tools.DataDictionary;

using System.Xml.Linq;

namespace Dratezo.Entity
{
  public class PlanDAL
  {
    public static List<Plan> GetClientPlans(Guid clientId, PlanGroup? planGroup)
    {
      using(PlanDataContext db=DbFactory.GetDbContext())
      {
        // A null group is passed through as null.
        if (planGroup == null)
          return db.sp_GetClientPlans(clientId, null).ToList<Plan>();
        return db.sp_GetClientPlans(clientId, (int?)planGroup).ToList<Plan>();
      }
      
    }
    public static List<Plan> GetClientPlans(int projectId)
    {
      using (PlanDataContext db = DbFactory.GetDbContext())
      {
        return db.sp_GetPlansByProjectId(projectId).ToList<Plan>();
      }

    }
    private static bool IsEmptyPlan(Plan p)
    {
      // A plan counts as empty when the first node of its UIData, read as an element, has no child
      // elements.
      XElement root = p.UIData.FirstNode as XElement;
      return !root.HasElements;
    }
    public static List<int> SaveClientPlans(Guid clientId, string savename, List<Plan> plans)
    {
      using (PlanDataContext db = DbFactory.GetDbContext())
      {
        DbTransaction  tran=null;
        List<int> returnIds = new List<int>();
        try
        {
          db.Connection.Open();
          tran = db.Connection.BeginTransaction();
          db.Transaction = tran;
          // Starts from the ids of every plan the client already has. The plans passed in then
          // replace their old versions in this set.
          List<int> allIds = db.sp_GetClientPlanIds(clientId).Select(c => c.PlanId).ToList<int>();
          List<int> changedIds = new List<int>();
          foreach (Plan p in plans)
          {
            // A plan that already has an id is saved as a new row. Its old id is recorded so it
            // can be dropped from the project, and resetting PlanId to 0 makes the context insert
            // it instead of updating it.
            if (p.PlanId > 0)
            {
              changedIds.Add(p.PlanId);
              p.PlanId = 0;
            }
            // Empty plans are not inserted and keep PlanId 0, so their entry in the returned list
            // is 0.
            if (!IsEmptyPlan(p))
              db.Plans.InsertOnSubmit(p);
          }
          db.SubmitChanges();
          foreach (int i in changedIds)
          {
            if(allIds.Contains(i))
              allIds.Remove(i);
          }
          // Example: the client owns plans 1, 2 and 3, and the caller passes an edited plan 2 plus
          // a new plan. Say the two inserts receive ids 4 and 5. Then allIds becomes 1, 3, 4, 5
          // and the method returns [4, 5].
          foreach (Plan p in plans)
          {
            returnIds.Add(p.PlanId);
            if (!IsEmptyPlan(p))
              allIds.Add(p.PlanId);
          }
          int? pId=0;
          // The procedure returns the new project's id through pId, and every plan in allIds is
          // then linked to that project.
          db.sp_NewProject(clientId, savename, null, ref pId);
          foreach (int i in allIds)
          {
            ProjectPlan ap = new ProjectPlan { PlanId = i, ProjectId = pId.Value };
            db.ProjectPlans.InsertOnSubmit(ap);
          }
          db.SubmitChanges();
          tran.Commit();
          return returnIds;
        }
        catch (Exception e)
        {
          // Rolls back the plan inserts, the new project and its links together.
          if (tran != null)
            tran.Rollback();
          throw e;
        }

      }
    }

    public static void DeleteClientProject(int projectId)
    {
      using (PlanDataContext db = DbFactory.GetDbContext())
      {
          db.sp_DeleteProject(projectId);
      }
    }
    public static void UpdateProject(Project p)
    {
      using (PlanDataContext db = DbFactory.GetDbContext())
      {
        db.Projects.Attach(p, true);
        db.SubmitChanges();
      }
    }

    public static void SetFinalProject(int ProjectId)
    {
      using (PlanDataContext db = DbFactory.GetDbContext())
      {
        db.sp_SetFinalProject(ProjectId);
      }
    }

    public static List<Project> GetProjectList(Guid clientId)
    {
      using (PlanDataContext db = DbFactory.GetDbContext())
      {
        IQueryable<Project> projects = db.Projects.Where<Project>(p => p.ClientId == clientId);
        return projects.ToList<Project>();
      }
        
    }
    //批量删除计划
    public static void DeleteClientProjects(int[] ids)
    {
      using (PlanDataContext db = DbFactory.GetDbContext())
      {
        DbTransaction tran = null;
        try
        {
		  db.Connection.Open();
		  tran = db.Connection.BeginTransaction();
		  db.Transaction = tran;
		  // Every procedure call runs under the one transaction, so a failure on any id undoes the
		  // earlier deletions. An empty array simply commits.
		  foreach (int id in ids)
		  {
			db.sp_DeleteProject(id);
		  }
		  tran.Commit();
		}
		catch
		{
			if (tran != null)
				tran.Rollback();
			// Bare throw rethrows the original exception after the rollback.
			throw;
		}

      }
    }

  }
}
