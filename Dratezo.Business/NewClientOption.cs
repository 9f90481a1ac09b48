namespace Dratezo.Business
{
    /// <summary>
    /// 新客户选项：客户名称和客户类型模板（Dratezo.Tools.ClientType）。No screen chooses the type, so
    /// every client gets the 有子女 layout, where the spouse and the children can be entered.
    /// </summary>
    public class NewClientOption
    {
        public string ClientName { get; set; }

        public int TemplateID { get; set; } = (int)Dratezo.Tools.ClientType.有子女;
    }
}
