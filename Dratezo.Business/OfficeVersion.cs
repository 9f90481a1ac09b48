using System;
using Microsoft.Win32;

namespace Dratezo.Business
{
    public enum OfficeComponent
    {
        Word,
        Excel
    }

    /// <summary>
    /// Office 版本：从注册表 HKEY_CLASSES_ROOT\Word.Application\CurVer（或 Excel.Application）
    /// 读出，例如 "Word.Application.12" 即 12（Office 2007）。
    /// </summary>
    public class OfficeVersion
    {
        /// <summary>
        /// The major version of the installed component, or 0 when it is not installed.
        /// </summary>
        public static int GetOfficeVersion(OfficeComponent component)
        {
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(component + ".Application\\CurVer"))
            {
                string curVer = key == null ? null : key.GetValue(null) as string;
                int version;
                if (curVer != null && int.TryParse(curVer.Substring(curVer.LastIndexOf('.') + 1), out version))
                    return version;
                return 0;
            }
        }

        public static bool IsInstalledOffice(OfficeComponent component)
        {
            return GetOfficeVersion(component) > 0;
        }
    }
}
