using System;
using System.IO;
using Xunit;

namespace CFP.Tests.Tools
{
    /// <summary>
    /// ProductRemover through RemoveProductExample, with Mono's file-backed registry
    /// (MONO_REGISTRY_PATH) and stubs/msiexec on PATH.
    /// </summary>
    public class RemoveProductTests : IDisposable
    {
        readonly string dir = ExampleProcess.TempDir();

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Mono's file-backed registry keeps each key as a lower-case directory under
        /// MONO_REGISTRY_PATH.
        /// </summary>
        const string Uninstall = "LocalMachine/software/microsoft/windows/currentversion/uninstall/";

        static void AddProduct(string registry, string code, string installLocation)
        {
            // The product code is stored lower-cased, in braces.
            string key = Path.Combine(registry, Uninstall + "{" + code.ToLowerInvariant() + "}");
            Directory.CreateDirectory(key);
            // A null location writes a key with no InstallLocation value.
            File.WriteAllText(Path.Combine(key, "values.xml"), installLocation == null ? "<values></values>"
                : "<values><value name=\"InstallLocation\" type=\"string\">" + installLocation + "</value></values>");
        }

        string Run()
        {
            string stub = Path.Combine(ExampleProcess.BaseDir, "stubs", "msiexec");
            // The stub msiexec comes first on PATH and records its arguments in msiexec.calls in
            // the working directory.
            return ExampleProcess.Run("RemoveProductExample.exe", "", dir,
                "MONO_REGISTRY_PATH", Path.Combine(dir, "registry"),
                "PATH", stub + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        [Fact]
        public void RemovesOnlyTheFirstProductWithAnInstallLocation()
        {
            string registry = Path.Combine(dir, "registry");
            // This product has no InstallLocation, so it is passed over; the third product is
            // never removed.
            AddProduct(registry, "45F5304F-E47A-424A-8C3A-8EAEDF13F30F", null);
            AddProduct(registry, "7FDC762C-491B-44F9-9B3F-E304AC5C462B", "C:\\CFP 2\\");
            AddProduct(registry, "F0FCEBBA-2EB4-4464-85E0-2AE9A439AA2C", "C:\\CFP 6\\");

            // the example prints the log, c:\updatedata.log, as it reads it without MONO_IOMAP
            Assert.Equal("updatedata.log:\nbegin\nend remove existing product\n", Run());
            Assert.Equal(new[] { "/x {7FDC762C-491B-44F9-9B3F-E304AC5C462B} /quiet" },
                File.ReadAllLines(Path.Combine(dir, "msiexec.calls")));
        }

        [Fact]
        public void DoesNothingWhenNoProductIsInstalled()
        {
            // The registry exists but is empty, so msiexec is never run and no calls file appears.
            Directory.CreateDirectory(Path.Combine(dir, "registry"));

            Assert.Equal("updatedata.log:\nbegin\n", Run());
            Assert.False(File.Exists(Path.Combine(dir, "msiexec.calls")));
        }
    }
}
