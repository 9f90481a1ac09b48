using System;
using System.Diagnostics;
using System.IO;

namespace CFP.Tests.Tools
{
    /// <summary>Runs an example program (copied into the test output) under Mono as the README does.</summary>
    static class ExampleProcess
    {
        public static string BaseDir { get { return AppDomain.CurrentDomain.BaseDirectory; } }

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "cfp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Run(string exe, string arguments, string workingDir, params string[] env)
        {
            // The path is quoted so that a base directory with spaces stays one argument.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(BaseDir, exe) + "\" " + arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.WorkingDirectory = workingDir;
            // The child's paths are not remapped, which is what the removal tests' expected log
            // output depends on.
            info.EnvironmentVariables.Remove("MONO_IOMAP");
            // env is given as name, value pairs.
            for (int i = 0; i < env.Length; i += 2)
                info.EnvironmentVariables[env[i]] = env[i + 1];
            using (Process p = Process.Start(info))
            {
                // Output is read before waiting, so a full pipe cannot stall the child until the
                // timeout.
                var output = p.StandardOutput.ReadToEndAsync();
                // 120000 ms is two minutes.
                if (!p.WaitForExit(120000))
                {
                    p.Kill();
                    throw new TimeoutException(exe + " did not exit");
                }
                if (p.ExitCode != 0)
                    throw new Exception(exe + " exited with " + p.ExitCode + ": " + output.Result);
                return output.Result;
            }
        }
    }
}
