using System;
using Microsoft.Win32;

namespace Dratezo.Tools
{
    /// <summary>
    /// 注册随程序附带的计算器（calc\calc.exe，由 Shell 的计算器按钮启动）：登录成功后把它的
    /// 位置写到当前用户的注册表中。
    /// </summary>
    public static class CalcReg
    {
        public const string KeyPath = @"Software\Dratezo\CFP\Calc";

        public static void Register()
        {
            // BaseDirectory ends in a separator, so this is the calc subfolder.
            string folder = AppDomain.CurrentDomain.BaseDirectory + "calc";
            // CreateSubKey also opens an existing key, so each call overwrites both values.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                key.SetValue("Path", System.IO.Path.Combine(folder, "calc.exe"));
                key.SetValue("WorkingDirectory", folder);
            }
        }
    }
}
