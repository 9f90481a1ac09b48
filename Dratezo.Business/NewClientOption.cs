namespace Dratezo.Business
{
    /// <summary>
    /// 新客户选项：客户名称和客户类型模板（Dratezo.Tools.ClientType）。
    /// </summary>
    public class NewClientOption
    {
        public string ClientName { get; set; }

        public int TemplateID { get; set; }
    }
}
