using System;
using System.Linq;
using System.Xml.Linq;
using Dratezo.Entity;
using Dratezo.Tools.DataDictionary;

namespace Dratezo.Business
{
    /// <summary>
    /// 系统参数：当前用户的参数，没有时为系统默认参数。
    /// </summary>
    public class ParamManager
    {
        public static XElement Get(ParamType type)
        {
            SystemParam param = SystemParamDAL.GetParam(UserManager.CurrentUser.UserId, type, string.Empty);
            return param == null ? null : param.ParamContent;
        }

        /// <summary>
        /// The value of the first element named itemName in the parameter, as T; default(T) when
        /// it is missing or does not convert.
        /// </summary>
        public static T GetItem<T>(ParamType type, string itemName)
        {
            XElement content = Get(type);
            return Dratezo.Tools.Utils.ReadXElement(content == null ? null : content.DescendantsAndSelf(itemName).FirstOrDefault(), default(T));
        }

        /// <summary>
        /// 保存为当前用户的参数。
        /// </summary>
        public static void Update(ParamType type, XElement content)
        {
            SystemParamDAL.UpdateParam(new SystemParam { UserId = UserManager.CurrentUser.UserId, ParamType = (byte)type, ParamContent = content });
        }
    }
}
