namespace Dratezo.Tools
{
    /// <summary>
    /// 客户类型：新客户的模板编号（NewClientOption.TemplateID）。单身 is 0 so that a new
    /// NewClientOption, whose TemplateID starts at 0, names a valid layout; larger numbers set the
    /// number of child rows shown (ClientInformation.AdjustItemsByTemplate).
    /// </summary>
    public enum ClientType
    {
        单身 = 0,
        双份 = 1,
        有子女 = 2
    }
}
