/*
 * Static helpers between the UI and ClientManager for the current user's clients: create, delete,
 * update, fetch and template lookups. The flag DataFlags.ClientListChanged on GlobalDataInstance
 * marks the cached ClientList as stale. Writes set the flag, and LoadClientList refetches only
 * while it is set. Several reads work by side effect: ClientManager is called first and the result
 * is then read from ClientData.Get().ClientInfo, so the call must come before the read.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;

using Dratezo.Entity;
using Dratezo.Business;
using CFP.Infrastructure;
using CFP.Utils;
using Dratezo.Tools.DataDictionary;

namespace CFP.Data
{
    public class ClientListOP
    {
        /// <summary>
        /// Refetches the list for UserManager.CurrentUser only while the changed flag is set, so
        /// repeated calls cost nothing. An exception is swallowed before the flag is cleared, so
        /// the flag stays set and the next call retries.
        /// </summary>
        public static void LoadClientList()
        {
            try
            {
                if (GlobalDataInstance.Instance.DataFlags.ClientListChanged)
                {
                    GlobalDataInstance.Instance.ClientList = ClientManager.GetUserClient(UserManager.CurrentUser.UserId);
                    
                    GlobalDataInstance.Instance.DataFlags.ClientListChanged = false;
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// 创建客户
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool CreateClient(Client c)
        {
            try
            {
                ClientManager.NewClient( GlobalDataInstance.Instance.CurrentUser.UserId, c);
                // Setting the flag first is what makes LoadClientList reload. If NewClient throws,
                // the flag is untouched and false is returned.
                GlobalDataInstance.Instance.DataFlags.ClientListChanged = true;
                LoadClientList();
            }
            catch (Exception e)
            {
                return false;
            }

            return true;
        }

        public static bool DeleteClient(List<Guid> clients)
        {
            // When HasVal reports no ids, this counts as success and makes no calls.
            if (!clients.HasVal())
            {
                return true;
            }
            try
            {
                var _userid = GlobalDataInstance.Instance.CurrentUser.UserId;
                // Ids are deleted one call at a time. If a call throws, the earlier ids stay
                // deleted, the rest are skipped, the flag is not set and false is returned.
                clients.ForEach(clientid =>
                    {
                        ClientManager.DeleteClient(_userid, clientid);
                    });
                GlobalDataInstance.Instance.DataFlags.ClientListChanged = true;
                LoadClientList();
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }

        public static bool UpdateClient(Client c)
        {
            try
            {
                // ClientManager.UpdateClient takes no argument, so the client must be staged in
                // the shared ClientData before the call. Unlike create and delete, the list is
                // only marked stale here, and it is reloaded on the next LoadClientList.
                ClientData.Get().ClientInfo = c;
                ClientManager.UpdateClient();
                GlobalDataInstance.Instance.DataFlags.ClientListChanged = true;
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }

        public static Client GetClient(Guid id)
        {
            try
            {
                // The return value of GetClientById is not used; the shared ClientInfo is read
                // after the call. Any exception yields null.
                ClientManager.GetClientById(id);
                return ClientData.Get().ClientInfo;
            }
            catch (Exception e)
            {
            }
            return null;
        }        

        /// <summary>
        /// 获取新客户的默认值
        /// </summary>
        public static XElement GetClientDefaultValue()
        {
            return ParamManager.Get(ParamType.Client);
        }


        /// <summary>
        /// 获取子模板
        /// </summary>
        /// <param name="id">主模板ID</param>
        /// <returns></returns>
        public static Client GetDefaultTemplateClient(Guid id)
        {
            // Same read-after-call pattern as GetClient, but exceptions reach the caller.
            ClientManager.GetDefaultTemplateClient(id);
            return ClientData.Get().ClientInfo;
            
        }

        /// <summary>
        /// 获取用户的预置模版列表
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static List<sp_GetTemplateClientResult> GetTemplateClientList(Guid userId)
        {
            return UserManager.GetTemplateClientList(userId);
        }


        /// <summary>
        /// 设置默认预置客户模版
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="clientId"></param>
        public static void SetDefaultTemplateClient(Guid userId, Guid clientId)
        {
            UserManager.SetDefaultTemplateClient(userId, clientId);
        }

        
    }
}
