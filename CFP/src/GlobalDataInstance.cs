/*
 * Keeps shared client-panel state in one lazily created object reached through Instance: the
 * logged-in user, the current client and its ID, the user's client list, new-client options,
 * refresh flags, the active view and a plan count. Callers read and replace these values directly,
 * since no property checks or copies what it receives. Clone is a separate helper that deep-copies
 * any data-contract-serializable object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CFP.Data;
using System.IO;
using Dratezo.Business;
using Dratezo.Tools;
using Dratezo.Entity;
using CFP.Modules;

namespace CFP
{
    // 面板数据全局静态类
    public class GlobalDataInstance
    {
        /// <summary>
        /// Stays null until Instance is first read.
        /// </summary>
        private static GlobalDataInstance _instance;

        private DataFlag _dataFlags = new DataFlag();

        /// <summary>
        /// 刷新标记
        /// </summary>
        public DataFlag DataFlags
        {
            set { _dataFlags = value; }
            get { return _dataFlags; }
        }
        private IClientView _activeView;
        public IClientView ActiveView
        {
            get { return _activeView; }
            set { _activeView = value; }
        }
        private NewClientOption _newClientOptions = new NewClientOption();
        /// <summary>
        /// 输入参数选项
        /// </summary>
        public NewClientOption NewClientOptions
        {
            get { return _newClientOptions; }
            set { _newClientOptions = value; }
        }

        private CurrentClient _currentClient = new CurrentClient();
        /// <summary>
        /// 当前客户数据容器
        /// </summary>
        public CurrentClient CurrentClient
        {
            get { return _currentClient; }
            set { _currentClient = value; }
        }
        /// <summary>
        /// 当前用户数据
        /// </summary>
        private Dratezo.Entity.sp_UserLoginResult _currentUser;

        public Dratezo.Entity.sp_UserLoginResult CurrentUser
        {
            get { return _currentUser; }
            set { _currentUser = value; }
        }

        /// <summary>
        /// Starts as Guid.Empty until a caller assigns a client.
        /// </summary>
        private Guid _currentClientID = Guid.Empty;     //当前客户的ID
        public Guid CurrentClientID
        {
            set { _currentClientID = value; }
            get { return _currentClientID; }
        }
        //向导设置或者计划设置界面需要把当前用户的所有客户对象设置到这个客户列表中来，便于方案设置界面进行相关的客户选择操作
        //这样这里的值就不用每次都通过连接数据库去获取
        private List<Dratezo.Entity.sp_GetUserClientResult> _clientList;

        /// <summary>
        /// Null until a caller assigns a list, so readers must allow for null.
        /// </summary>
        public List<Dratezo.Entity.sp_GetUserClientResult> ClientList
        {
            get { return _clientList; }
            set { _clientList = value; }
        }

        private bool _isNewClient = false;
        /// <summary>
        /// 判断是否要创建新的客户
        /// </summary>
        public bool IsNewClient
        {
            get { return _isNewClient; }
            set { _isNewClient = value; }
        }

        #region 单例模式，使用了静态属性
        static GlobalDataInstance()
        {
            
        }

        /// <summary>
        /// Public, so code can build separate objects whose state is not shared with Instance.
        /// </summary>
        public GlobalDataInstance()
        {
            
        }

        /// <summary>
        /// The first read creates the object and later reads return that same one.
        /// </summary>
        public static GlobalDataInstance Instance
        {
            get 
            {
                if (_instance == null)
                {
                    _instance = new GlobalDataInstance();
                }

                return _instance; 
            }
        }
        #endregion


        #region 深度复制方法

        /// <summary>
        /// Round-trips source through DataContractSerializer in memory, giving a new object graph
        /// with no shared references; T must be serializable by that serializer.
        /// </summary>
        public static T Clone<T>(T source)
        {
            var dcs = new DataContractSerializer(typeof(T));
            using (var ms = new MemoryStream())
            {
                dcs.WriteObject(ms, source);
                // Rewinds to the start, because after WriteObject the position sits at the end and
                // ReadObject would find nothing to read.
                ms.Seek(0, SeekOrigin.Begin);
                return (T)dcs.ReadObject(ms);
            }
        }

        #endregion
        /// <summary>
        /// Defaults to 0 until set.
        /// </summary>
        private int _planCount;
       /// <summary>
       /// 计划数量
       /// </summary>
        public int planCount
        {
            get { return _planCount; }
            set { _planCount = value; }
        }
    }
}
