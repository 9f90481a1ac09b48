using System;
using Dratezo.Business;

namespace CFP.Data
{
    public class CurrentUserOP
    {
        public static void Login(string username, string password, string Version)
        {
            // The logged-in user is stored globally; whatever UserManager.Login returns, including
            // on a failed login, replaces the current user.
            GlobalDataInstance.Instance.CurrentUser = UserManager.Login(username, password, Version);
            // The tax plan's rate tables are the user's Tax parameter.
            if (GlobalDataInstance.Instance.CurrentUser != null)
                CFP.Utils.Common.SetTaxParm();
        }
    }
}
