/*
 * Provides static user-account operations over PlanDataContext: login, email lookup, registration,
 * template-client handling and message logging. Most methods forward to a single stored procedure
 * on a context made by DbFactory and dispose it before returning. Any result rows are materialised
 * inside the using block, because they cannot be read after the context is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;

namespace Dratezo.Entity
{
    /// <summary>
    /// 用户DAL层
    /// </summary>
    public class UserDAL
    {
        /// <summary>
        /// 用户登录
        /// </summary>
        public static sp_UserLoginResult Login(string email, string password)
        {
            using (PlanDataContext db = DbFactory.GetDbContext() )
            {
                var queryResult = db.sp_UserLogin(email, password);
                // Returns the first row the login procedure produces, or null when it produces
                // none.
                return queryResult.FirstOrDefault<sp_UserLoginResult>();
            }
        }

        /// <summary>
        /// 用户退出
        /// </summary>
        public static void Logout(Guid userId)
        {
            throw new Exception("Not implemented");
        }

        /// <summary>
        /// 判断是否有重复记录
        /// </summary>
        /// <returns>true 存在 false 不存在</returns>
        public static bool IsEmailExist(string email)
        {
            PlanDataContext db = DbFactory.GetDbContext();
            var query = from user
                        in db.Users
                        where user.Email == email
                        select user.UserId;

            // The comparison runs in SQL, so case sensitivity follows the database collation. One
            // or more matching users give true.
            if (query.Count() >= 1)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// 新用户注册
        /// </summary>
        public static Guid NewUser(User user)
        {
            using (PlanDataContext db = DbFactory.GetDbContext())
            {
                // InsertOnSubmit only queues the user; the INSERT happens in SubmitChanges.
                db.Users.InsertOnSubmit(user);
                db.SubmitChanges();
                // Returns UserId as it stands after the submit.
                return user.UserId; 
            }
        }

        /// <summary>
        /// 获取客户模板列表
        /// </summary>
        public static List<sp_GetTemplateClientResult> GetTemplateClientList(Guid userId)
        {
            using (PlanDataContext db = DbFactory.GetDbContext())
            {
                var queryResult = db.sp_GetTemplateClient(userId);
                // ToList reads all rows before the context is disposed at the end of the using
                // block.
                return queryResult.ToList<sp_GetTemplateClientResult>(); 
            }
        }

        /// <summary>
        /// 设置默认客户模板
        /// </summary>
        public static void SetDefaultTemplateClient(Guid userId, Guid clientId)
        {
            using(PlanDataContext db = DbFactory.GetDbContext()) 
            { 
                // The procedure runs as soon as the method is called; no submit is involved.
                db.sp_SetDefaultTemplateClient(userId, clientId);
            }
        }

        /// <summary>
        /// 新用户的预置模版（单身、双份、有子女，有子女为默认）
        /// </summary>
        public static void NewTemplateClient(Guid userId)
        {
            using (PlanDataContext db = DbFactory.GetDbContext())
            {
                db.sp_NewTemplateClient(userId);
            }
        }

        /// <summary>
        /// 得到当前默认客户
        /// </summary>
        public static Client GetDefaultTemplateClient(Guid userId)
        {
            using(PlanDataContext db = DbFactory.GetDbContext())
            {
                var queryResult = db.sp_GetDefaultTemplateClient(userId);
                // The list is buffered first, so an empty result returns null and otherwise the
                // first row is returned.
                List<Client> list = queryResult.ToList<Client>();
                if (list.Count == 0) return null;
                else return list[0];
            }
        }

        /// <summary>
        /// 日志记录
        /// </summary>
        public static void LogMessage(Guid userId, DateTime postDate, string logLevel, string message)
        {
            using (PlanDataContext db = DbFactory.GetDbContext())
            {
                // Sends userId, postDate, logLevel and message straight to the logging procedure.
                db.sp_LogMessage(userId, postDate, logLevel, message); 
            }
        }
    }
}
