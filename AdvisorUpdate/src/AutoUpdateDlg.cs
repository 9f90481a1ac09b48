/*
 * Downloads an update package from the URL in vInfo, unpacks it into the executable's folder and
 * then restarts CFP.exe. The Load handler shows the release notes and opens the append-mode log
 * writer sw, which extraction, the success path and FormClosing all share. Clicking update closes
 * running CFP processes and starts a worker thread that runs DownloadFile. That thread reports
 * progress through UpdateProgress, which re-enters itself on the UI thread, then calls UnZipPack
 * and finally signals success with completed = 1.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Net;
using System.IO;

namespace AdvisorUpdate
{
    using ICSharpCode.SharpZipLib.Zip;
    using System.Collections.Generic;
    using System.Reflection;

    public partial class AutoUpdateDlg : Form
    {
        /// <summary>
        /// Set only by the VersionInfo constructor; the Load handler reads vInfo.Description, so
        /// the form expects to be built with that constructor.
        /// </summary>
        private VersionInfo vInfo;

        public AutoUpdateDlg()
        {
            InitializeComponent();
        }

        public AutoUpdateDlg(VersionInfo v)
        {
            this.vInfo = v;
            InitializeComponent();
        }

        /// <summary>
        /// 加载完成。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void AutoUpdateDlgLoad(object sender, EventArgs e)
        {
            lblInfo.Text = string.Format("斯马特理财师已做了如下更新。请点击“立即更新”按钮开始更新。");
            textBox1.Text = vInfo.Description;
            // Opened in append mode relative to the current working directory; it stays open until
            // FormClosing closes it.
            sw = new StreamWriter("Update.log", true);
        }
        private void DownLoadByMyself(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!string.IsNullOrEmpty(vInfo.DownLoadUrl)) Process.Start(vInfo.DownLoadUrl);
        }

        void BTN_UpdateLater_Click(object sender, EventArgs e)
        {
            // Only "No" ends the program; "Yes" leaves the dialog open so the user can still start
            // the update.
            if (MessageBox.Show("不升级程序可能会导致部分功能错误，建议立即更新。", "警告", MessageBoxButtons.YesNo)
                == DialogResult.No)
            {
                progressBar.Visible = false;
                BTN_Update.Enabled = true;
                if (thread != null) thread.Abort();
                Application.Exit();
            }
        }

        /// <summary>
        /// 启动下载线程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BTN_Update_Click(object sender, EventArgs e)
        {
            // Each process named CFP is first asked to close its main window, and is killed when
            // CloseMainWindow returns false; CFP.exe is started again after a successful update.
            var ps = Process.GetProcessesByName("CFP");
            if (ps != null && ps.Length > 0)
            {
                foreach (var item in ps)
                {
                    if (!item.CloseMainWindow()) item.Kill();
                }
            }
            thread = new Thread(new ThreadStart(DownloadFile));
            // Blocks the UI thread for one second before the worker starts downloading.
            Thread.Sleep(1000);
            thread.Start();
            label2.Text = "准备下载中，请稍候...";
            progressBar.Value = 0;
            progressBar.Visible = true;
            BTN_Update.Enabled = false;
        }

        #region 更新界面
        /// <summary>
        /// 更新进度条显示
        /// </summary>
        /// <param name="total"></param>
        /// <param name="current"></param>
        /// <param name="completed"></param>
        private void UpdateProgress(long total, long current, long completed)
        {
            // Worker-thread calls are re-dispatched here through Invoke, which is synchronous, so
            // the download loop waits until the controls have been updated.
            if (progressBar.InvokeRequired)
            {
                Action<long, long, long> invoke = UpdateProgress;
                progressBar.Invoke(invoke, total, current, completed);
                return;
            }

            if (total >= 0) progressBar.Maximum = (int)total;
            // current is the byte count of one chunk and accumulates into Value; calls that pass 0
            // only refresh the label text.
            progressBar.Value += (int)current;

            // With completed = 0, a negative total means no usable length, an equal Value means
            // the download is finished, and anything else shows kilobytes, e.g. total 2097152 and
            // Value 524288 give "512/2048KB".
            if (0 == completed)
            {
                if (total < 0)
                {
                    label2.Text = "无法连接到网络，请检查你的网络连接！";
                    return;
                }
                else if (total == progressBar.Value)
                {
                    label2.Text = "正在解压安装文件，请稍候";
                    return;
                }
                else
                {
                    int value = (progressBar.Value / 1024);
                    int max = (int)total / 1024;
                    label2.Text = "正在下载文件..." + value.ToString() + "/" + max.ToString() + "KB";
                }
            }
            else if (completed == 1)
            {
                label2.Text = "更新成功！";
                try
                {
                    // A malformed UserId makes the Guid constructor throw; that exception, like
                    // any failure while restarting CFP.exe, is logged to sw before the program
                    // exits.
                    Guid userId = new Guid(vInfo.UserId);
                    Dratezo.Business.UserManager.SetUpdateSuccess(userId, vInfo.UpdateUrl);
                    sw.WriteLine(vInfo.UserId + vInfo.UpdateUrl);
                    Process p = new Process();
                    p.StartInfo = new ProcessStartInfo("CFP.exe");
                    p.Start();
                    Application.Exit();
                }
                catch (System.Exception e)
                {
                    sw.WriteLine(e.Message);
                    Application.Exit();
                }
            }
        }
        #endregion

        #region 下载数据线程
        /// <summary>
        /// 下载数据包
        /// </summary>
        private void DownloadFile()
        {
            if (vInfo == null || string.IsNullOrEmpty(vInfo.UpdateUrl)) return;

            //下载文件存储的位置
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // The package name is the last '/' segment of UpdateUrl, e.g. "a/b/pack.zip" gives
            // "pack.zip", saved next to the executable.
            string[] strs = vInfo.UpdateUrl.Split('/');
            int nFileCount = strs.Length;

            if (nFileCount < 1) return;

            //包名
            string fileName = strs[nFileCount - 1];
            string acceptFile = path + "\\" + fileName;

            // Deleting first means the later OpenOrCreate always writes into a new, empty file.
            if (File.Exists(acceptFile)) File.Delete(acceptFile);

            try
            {
                //starting to download
                WebRequest wr = WebRequest.Create(vInfo.UpdateUrl);
                WebResponse ws = wr.GetResponse();
                // ContentLength is -1 when the server sends no length; UpdateProgress then shows
                // the network message and the method returns before downloading.
                long totalLength = ws.ContentLength;
                //tell the caller
                UpdateProgress(totalLength, 0, 0);
                if (totalLength < 0) return;

                // The body is fetched by a second request through WebClient; the first response is
                // used only for its length.
                WebClient wc = new WebClient();
                if (acceptFile != "")
                {
                    //write the file
                    Stream s = wc.OpenRead(vInfo.UpdateUrl);
                    StreamReader sr = new StreamReader(s);
                    // The whole package is held in one buffer of the reported length. Once
                    // lengthLeft reaches 0, Read is called with a count of 0 and returns 0, which
                    // ends the loop.
                    byte[] buffer = new byte[totalLength];
                    int lengthLeft = buffer.Length;
                    int lengthRead = 0;

                    while (totalLength > 0)
                    {
                        Application.DoEvents();
                        int thisTime = s.Read(buffer, lengthRead, lengthLeft);
                        if (thisTime == 0)
                        {
                            break;
                        }
                        else
                        {
                            lengthRead += thisTime;
                            lengthLeft -= thisTime;

                            //提升进度条
                            UpdateProgress(totalLength, thisTime, 0);
                        }
                    }

                    FileStream fs = new FileStream(acceptFile, FileMode.OpenOrCreate);
                    fs.Write(buffer, 0, buffer.Length);
                    fs.Flush();

                    s.Close();
                    sr.Close();
                    fs.Close();
                }
                // After a complete read Value equals totalLength, so this call switches the label
                // to the unpacking message.
                UpdateProgress(totalLength, 0, 0);
            }
            catch (WebException)
            {
                // The label is set on the UI thread; the update button stays disabled after a
                // network failure.
                this.Invoke(new Action(() =>
                {
                    label2.Text = "网络连接失败,建议检查网络后重试!";
                    return;
                }));
                return;
            }

            //解压文件
            try
            {
                // Any exception thrown during extraction reaches the catch below, which re-enables
                // the button and hides the progress bar so the update can be run again.
                UnZipPack(acceptFile);
                //更新成功信号
                UpdateProgress(0, 0, 1);
            }
            catch (Exception)
            {
                this.Invoke(new Action(() =>
                {
                    progressBar.Visible = false;
                    BTN_Update.Enabled = true;
                    label2.Text = "更新包解压失败,请稍候重试！";
                }));
            }
        }
        /// <summary> 
        /// 解压程序 
        /// </summary> 
        /// <param name="packfile">完整的打包文件路径</param>  
        /// <returns>读取完整文件列表(绝对路径)</returns> 
        private List<string> UnZipPack(string packfile)
        {
            List<string> filesList = new List<string>();
            try
            {
                FileInfo finfo = new FileInfo(packfile);
                if (!finfo.Exists) return filesList;
                ZipInputStream s = new ZipInputStream(File.OpenRead(finfo.FullName));
                string exedir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                // The trailing separator keeps the prefix test exact: with base "C:\app\", a path
                // in "C:\app2" does not match.
                string baseDir = Path.GetFullPath(exedir);
                if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    baseDir += Path.DirectorySeparatorChar;

                ZipEntry theEntry;
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    string fileName = Path.GetFileName(theEntry.Name);
                    // Directory entries have an empty file name and are skipped; their folders are
                    // created when a file inside them is written.
                    if (fileName != String.Empty)
                    {
                        string filePath = Path.GetFullPath(exedir + "\\" + theEntry.Name.Trim());
                        // Entries whose resolved path falls outside the executable's folder, such
                        // as names containing "..", are skipped.
                        if (!filePath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase)) continue;
                        string dir = Path.GetDirectoryName(filePath);
                        if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
                        FileStream streamWriter = File.Create(filePath);
                        int size = 2048;
                        byte[] data = new byte[2048];
                        while (true)
                        {
                            // ZipInputStream.Read returns 0 at the end of the current entry, so
                            // each entry is copied in 2048-byte chunks.
                            size = s.Read(data, 0, data.Length);
                            if (size > 0) streamWriter.Write(data, 0, size);
                            else break;
                        }
                        streamWriter.Close();
                        filesList.Add(filePath);
                        // sw is null if the Load handler has not run.
                        if (sw != null)
                            sw.WriteLine("======" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss  ") + filePath + " 文件更新成功======");
                    }
                }
                s.Close();
                // The package is deleted only after every entry has been processed.
                File.Delete(finfo.FullName);
            }
            catch { throw; }
            return filesList;
        }
        #endregion

        private void AutoUpdateDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Stops a running download and closes the log; exceptions raised during shutdown
                // are swallowed so the form can still close.
                if (thread != null)
                    thread.Abort();
                if (sw != null)
                    sw.Close();
            }
            catch { }
        }

    }
}
