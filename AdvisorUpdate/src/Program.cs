using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace AdvisorUpdate
{
    static class Program
    {
        /// <summary>
        /// CFP starts the updater with one argument "version|package url|description|user id",
        /// the description Base64 of UTF-8 text or empty. Update.log and CFP.exe are found in the
        /// updater's folder.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string[] fields = string.Join(" ", args).Split('|');
            if (fields.Length != 4)
                return;
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            VersionInfo v = new VersionInfo
            {
                Version = fields[0],
                UpdateUrl = fields[1],
                Description = Encoding.UTF8.GetString(Convert.FromBase64String(fields[2])),
                UserId = fields[3]
            };
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new AutoUpdateDlg(v));
        }
    }
}
