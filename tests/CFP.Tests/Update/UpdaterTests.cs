using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AdvisorUpdate;
using SqlServerOnSqlite;
using Xunit;

namespace CFP.Tests.Update
{
    /// <summary>
    /// CFPUpdate.exe as CFP starts it, from its own copy of the program folder, under xvfb-run and
    /// Mono: its 立即更新 button (focused when the dialog opens) is pressed with the keyboard through
    /// xdotool, the package comes from a server on 127.0.0.1 and the report goes to the stand-in
    /// database of the updater's App.config in its folder.
    /// </summary>
    public class UpdaterTests
    {
        static Process Start(string file, string arguments, string dir, string[] x)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardInput = true;
            info.WorkingDirectory = dir;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            if (x != null)
            {
                info.EnvironmentVariables["DISPLAY"] = x[0];
                info.EnvironmentVariables["XAUTHORITY"] = x[1];
            }
            return Process.Start(info);
        }

        // an address on this machine where nothing listens yet
        static string FreeAddress()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            return url;
        }

        // the argument CFP hands the updater: version|package address|Base64 of the notes|user id
        static string Argument(string package, Guid userId)
        {
            return "2.1.30|" + package + "|" + Convert.ToBase64String(Encoding.UTF8.GetBytes("修复若干问题")) + "|" + userId;
        }

        // answers every request with the package, setting requested, until the listener is closed
        static void Serve(HttpListener listener, byte[] package, ManualResetEventSlim requested)
        {
            Task.Run(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        requested.Set();
                        context.Response.ContentLength64 = package.Length;
                        context.Response.OutputStream.Write(package, 0, package.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception) { }  // the listener is closed
            });
        }

        static void Run(string file, string arguments, string dir, string[] x, int timeout)
        {
            using (Process p = Start(file, arguments, dir, x))
                if (!p.WaitForExit(timeout))
                    p.Kill();
        }

        [Fact]
        public void UpdateUnpacksThePackageAndReportsIt()
        {
            string dir = Path.Combine(Path.GetTempPath(), "cfp-update-" + Guid.NewGuid().ToString("N"));
            string outside = dir + ".txt";
            try
            {
                Directory.CreateDirectory(Path.Combine(dir, "Sql"));
                string bin = AppDomain.CurrentDomain.BaseDirectory;
                foreach (string file in Directory.GetFiles(bin, "*.dll"))
                    File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
                foreach (string file in new[] { "CFPUpdate.exe", "CFPUpdate.exe.config", "Sql/FinancialPlan.sql", "Sql/InsuranceProduct.sql" })
                    File.Copy(Path.Combine(bin, file), Path.Combine(dir, file));

                byte[] package;
                using (MemoryStream zip = new MemoryStream())
                {
                    using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create))
                        foreach (string name in new[] { "new.txt", "sub/inner.txt", "../" + Path.GetFileName(outside) })
                            using (StreamWriter writer = new StreamWriter(archive.CreateEntry(name).Open()))
                                writer.Write("v2.1.31 " + name);
                    package = zip.ToArray();
                }

                string url = FreeAddress();
                Guid userId = Guid.NewGuid();
                string argument = Argument(url + "cfp-2.1.31.zip", userId);
                ManualResetEventSlim requested = new ManualResetEventSlim();
                using (HttpListener listener = new HttpListener())
                {
                    listener.Prefixes.Add(url);
                    listener.Start();
                    Serve(listener, package, requested);

                    // the script prints the display, its authority file and the updater's process id, then waits for the updater
                    using (Process xvfb = Start("xvfb-run", "-a sh -c \"mono CFPUpdate.exe \\\"$0\\\" >&2 & echo $DISPLAY $XAUTHORITY $!; wait $!\" \"" + argument + "\"", dir, null))
                    {
                        Task<string> line = xvfb.StandardOutput.ReadLineAsync();
                        Assert.True(line.Wait(60000), "xvfb-run did not start");
                        string[] started = line.Result.Split(' ');
                        try
                        {
                            Run("xdotool", "search --sync --onlyvisible --name . mousemove --window %1 1 1", dir, started, 60000);
                            for (int press = 0; press < 3 && !requested.IsSet; press++)
                            {
                                Thread.Sleep(1000);
                                Run("xdotool", "key space", dir, started, 10000);
                                requested.Wait(15000);
                            }
                            Assert.True(xvfb.WaitForExit(60000), "the updater did not exit");
                        }
                        finally
                        {
                            if (!xvfb.HasExited)
                                Run("kill", started[2], dir, null, 10000);
                        }
                    }
                }

                Assert.Equal("v2.1.31 new.txt", File.ReadAllText(Path.Combine(dir, "new.txt")));
                Assert.Equal("v2.1.31 sub/inner.txt", File.ReadAllText(Path.Combine(dir, "sub", "inner.txt")));
                Assert.False(File.Exists(Path.Combine(dir, "cfp-2.1.31.zip")));
                Assert.False(File.Exists(outside), "an entry outside the program's folder was unpacked");
                string log = File.ReadAllText(Path.Combine(dir, "Update.log"));
                Assert.Contains(Path.Combine(dir, "new.txt") + " 文件更新成功", log);
                Assert.Contains(Path.Combine(dir, "sub", "inner.txt") + " 文件更新成功", log);
                Assert.Contains(userId + url + "cfp-2.1.31.zip", log);
                using (StandInConnection connection = new StandInConnection("Data Source=" + Path.Combine(dir, "FinancialPlan.db")))
                using (var command = connection.CreateCommand())
                {
                    connection.Open();
                    command.CommandText = "SELECT [Message] FROM [dbo].[LogMessage] WHERE [UserId] = @p0 AND [LogLevel] = 'UPDATE'";
                    var p = command.CreateParameter();
                    p.ParameterName = "@p0";
                    p.Value = userId;
                    command.Parameters.Add(p);
                    Assert.Equal(url + "cfp-2.1.31.zip", command.ExecuteScalar());
                }
            }
            finally
            {
                Directory.Delete(dir, true);
                File.Delete(outside);
            }
        }

        static Process display;

        // Main as CFP starts it, in this process on a display of its own: the dialog shows the notes;
        // a package that is no zip is not reported as an update and may be fetched again, and once
        // nothing listens at its address the dialog says that the server cannot be reached.
        [Fact]
        public void AnUnreachableServerShowsItsMessage()
        {
            // the display lasts until this process ends and closes its input
            display = Start("xvfb-run", "-a sh -c \"echo $DISPLAY $XAUTHORITY; read line\"", AppDomain.CurrentDomain.BaseDirectory, null);
            string[] x = display.StandardOutput.ReadLine().Split(' ');
            Environment.SetEnvironmentVariable("DISPLAY", x[0]);
            Environment.SetEnvironmentVariable("XAUTHORITY", x[1]);

            string url = FreeAddress();
            string argument = Argument(url + "cfp-2.1.31.zip", Guid.NewGuid());
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            Serve(listener, Encoding.ASCII.GetBytes("not a zip"), new ManualResetEventSlim());
            Thread main = new Thread(() => typeof(AutoUpdateDlg).Assembly.EntryPoint.Invoke(null, new object[] { new[] { argument } }));
            main.SetApartmentState(ApartmentState.STA);
            main.Start();

            Form form = null;
            Func<string, Control> find = name => form.Controls.Find(name, true)[0];
            // a control's text is read on the dialog's thread, which may be setting it
            Func<string, string> text = name => (string)form.Invoke(new Func<string>(() => find(name).Text));
            // pressed once the dialog shows with its button focused, as a user presses it (under
            // Mono a press while it still loads left the download's first progress report unanswered)
            Assert.True(SpinWait.SpinUntil(() => (form = Application.OpenForms.Cast<Form>().FirstOrDefault()) != null
                && form.IsHandleCreated && text("textBox1") != "" && (bool)form.Invoke(new Func<bool>(() => find("BTN_Update").Focused)), 30000), "the dialog did not open");
            Assert.Equal("修复若干问题", text("textBox1"));
            form.Invoke(new Action(() => ((Button)find("BTN_Update")).PerformClick()));
            Assert.True(SpinWait.SpinUntil(() => text("label2") == "更新包解压失败,请稍候重试！", 30000), text("label2"));
            listener.Close();
            form.Invoke(new Action(() => ((Button)find("BTN_Update")).PerformClick()));
            Assert.True(SpinWait.SpinUntil(() => text("label2") == "网络连接失败,建议检查网络后重试!", 30000), text("label2"));
            form.Invoke(new Action(form.Close));
            Assert.True(main.Join(10000), "the updater did not end");
        }
    }
}
