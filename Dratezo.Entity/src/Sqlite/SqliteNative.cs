using System;
using System.IO;
using System.Runtime.InteropServices;
using SQLitePCL;

namespace Dratezo.Entity.Sqlite
{
    /// <summary>
    /// Picks SQLite's native library before the first connection (also built into the SQL Server
    /// stand-in): on Windows the e_sqlite3.dll of the process's architecture that ships in the program's
    /// runtimes\win-x86 or runtimes\win-x64 folder, elsewhere (Mono) the system's sqlite3.
    /// </summary>
    internal static class SqliteNative
    {
        public static void Init()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                LoadLibrary(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "runtimes", Environment.Is64BitProcess ? "win-x64" : "win-x86", "native", "e_sqlite3.dll"));
                raw.SetProvider(new SQLite3Provider_e_sqlite3());
            }
            else
                raw.SetProvider(new SQLite3Provider_sqlite3());
        }

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern IntPtr LoadLibrary(string path);
    }
}
