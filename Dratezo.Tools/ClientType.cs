namespace Dratezo.Tools
{
    /// <summary>
    /// 客户类型：新客户的模板编号（NewClientOption.TemplateID, 有子女 unless set）; larger numbers set the
    /// number of child rows shown (ClientInformation.AdjustItemsByTemplate).
    /// </summary>
    public enum ClientType
    {
        单身 = 0,
        双份 = 1,
        有子女 = 2
    }
}
