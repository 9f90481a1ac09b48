using System;
using System.Collections.Generic;
using Dratezo.Entity;

namespace Dratezo.Business
{
    /// <summary>
    /// 客户管理：客户列表、新建、修改、删除，并把打开的客户载入 ClientData.Get()。
    /// </summary>
    public class ClientManager
    {
        public static List<sp_GetUserClientResult> GetUserClient(Guid userId)
        {
            return ClientDAL.GetUserClients(userId);
        }

        /// <summary>
        /// Stores the client for the user; the new client becomes the current one.
        /// </summary>
        public static Guid NewClient(Guid userId, Client client)
        {
            Guid clientId = ClientDAL.NewClient(userId, client);
            ClientData.Load(client);
            return clientId;
        }

        /// <summary>
        /// 保存当前客户（ClientData.Get().ClientInfo）。
        /// </summary>
        public static void UpdateClient()
        {
            ClientDAL.UpdateClient(ClientData.Get().ClientInfo);
        }

        public static void DeleteClient(Guid userId, Guid clientId)
        {
            ClientDAL.DeleteClient(userId, clientId);
            if (ClientData.Get().ClientInfo != null && ClientData.Get().ClientInfo.ClientId == clientId)
                ClientData.PrepareToNewClient();
        }

        /// <summary>
        /// Loads the client with its assets, liabilities, income, outcome and comment into
        /// ClientData.Get(); an unknown id leaves an empty ClientData.
        /// </summary>
        public static Client GetClientById(Guid id)
        {
            Client client = ClientDAL.GetClientById(id);
            ClientData.Load(client);
            return client;
        }

        /// <summary>
        /// 载入用户的默认客户模板（同 GetClientById）。
        /// </summary>
        public static Client GetDefaultTemplateClient(Guid userId)
        {
            Client client = UserDAL.GetDefaultTemplateClient(userId);
            ClientData.Load(client);
            return client;
        }

        /// <summary>
        /// 当前客户是否有配偶：配偶出生日期已填。
        /// </summary>
        public static bool HasSponse()
        {
            Client client = ClientData.Get().ClientInfo;
            return client != null && client.SponseBirth.HasValue;
        }
    }
}
