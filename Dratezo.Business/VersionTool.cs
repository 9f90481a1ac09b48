using System.Configuration;
using System.Xml.Linq;

namespace Dratezo.Business
{
    /// <summary>
    /// 最新发布的版本：版本号、升级包地址、更新说明页和手动下载地址。
    /// </summary>
    public class ProductVersion
    {
        public string Version { get; set; }
        public string UpdateUrl { get; set; }
        public string HistoryPage { get; set; }
        public string DownLoadUrl { get; set; }
    }

    public class VersionTool
    {
        /// <summary>
        /// Reads the version document at appSettings "VersionUrl":
        /// &lt;ProductVersion&gt;&lt;Version/&gt;&lt;UpdateUrl/&gt;&lt;HistoryPage/&gt;&lt;DownLoadUrl/&gt;&lt;/ProductVersion&gt;.
        /// </summary>
        public static ProductVersion GetCurrentVersion()
        {
            // Load accepts a file path or a URI. An unreachable or malformed document throws here,
            // and nothing catches it.
            XElement doc = XElement.Load(ConfigurationManager.AppSettings["VersionUrl"]);
            // A missing element leaves its property null rather than throwing.
            return new ProductVersion
            {
                Version = (string)doc.Element("Version"),
                UpdateUrl = (string)doc.Element("UpdateUrl"),
                HistoryPage = (string)doc.Element("HistoryPage"),
                DownLoadUrl = (string)doc.Element("DownLoadUrl")
            };
        }
    }
}
