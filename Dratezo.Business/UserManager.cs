using System;
using System.Collections.Generic;
using Dratezo.Entity;

namespace Dratezo.Business
{
    /// <summary>
    /// 用户：登录、注册、客户模板和日志。
    /// </summary>
    public class UserManager
    {
        /// <summary>
        /// The user of the last Login call; null before it and after a failed login.
        /// </summary>
        public static sp_UserLoginResult CurrentUser { get; set; }

        /// <summary>
        /// 用户登录。Returns the user's row (with the update package address and description), or
        /// null when the e-mail and password match no user. The expiry date is returned as stored;
        /// the login dialog refuses an expired account.
        /// </summary>
        public static sp_UserLoginResult Login(string email, string password, string clientVersion)
        {
            CurrentUser = UserDAL.Login(email, password);
            return CurrentUser;
        }

        /// <summary>
        /// 用户注册：0 注册成功，1 该用户（e-mail）已存在。A new account carries no term of use: its
        /// expiry date is the day of registration (midnight, already past), and the login dialog refuses it ("请与我们联系")
        /// until the account's expiry date is extended. The account gets its preset template clients
        /// (预置模版), which ParamSetting's UserTemplate tab lists.
        /// </summary>
        public static int Register(string userName, string email, string password)
        {
            if (UserDAL.IsEmailExist(email))
                return 1;
            UserDAL.NewTemplateClient(UserDAL.NewUser(new User { UserName = userName, Email = email, Password = password, ExpireDate = DateTime.Today }));
            return 0;
        }

        public static List<sp_GetTemplateClientResult> GetTemplateClientList(Guid userId)
        {
            return UserDAL.GetTemplateClientList(userId);
        }

        public static void SetDefaultTemplateClient(Guid userId, Guid clientId)
        {
            UserDAL.SetDefaultTemplateClient(userId, clientId);
        }

        public static void LogMessage(Guid userId, DateTime postDate, string logLevel, string message)
        {
            UserDAL.LogMessage(userId, postDate, logLevel, message);
        }

        /// <summary>
        /// 记录升级成功：the updater reports that this user installed the package at updateUrl.
        /// It is written to the log table, level UPDATE, with the package address as the message.
        /// </summary>
        public static void SetUpdateSuccess(Guid userId, string updateUrl)
        {
            UserDAL.LogMessage(userId, DateTime.Now, "UPDATE", updateUrl);
        }
    }
}
