/*
 * Uninstalls at most one product from a fixed list of installer product codes, appending progress
 * to a log file. RemoveExistingProduct walks the codes in order and asks GetInstallDir for each
 * one's registry install location. It runs a quiet msiexec uninstall for the first code that has
 * one and waits for it to finish.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;
using System.IO;

namespace RemoveProduct
{
    public class ProductRemover
    {
        /// <summary>
        /// Order matters, because the first entry found installed is the only one removed.
        /// </summary>
        private string[] productCodeList = new string[] {
                "45F5304F-E47A-424A-8C3A-8EAEDF13F30F",
                "83E7FA15-9EFA-4D4C-888C-3981AD28077D",
                "7FDC762C-491B-44F9-9B3F-E304AC5C462B",
                "BE62B86D-4F38-4187-B6B6-9CC1A4318A3A",
                "E03DC4DF-DC57-4014-A565-3673D33B995F",
                "50A1B4C4-7F44-4001-A5AB-E9B3B3C00F90",
                "F0FCEBBA-2EB4-4464-85E0-2AE9A439AA2C",};
        private StreamWriter sw;

        public void RemoveExistingProduct()
        {
            using (sw = new StreamWriter("c:\\updatedata.log", true))
            {
                try
                {
                    sw.WriteLine("begin");
                    foreach (string productCode in productCodeList)
                    {
                        string installDir = GetInstallDir(productCode);
                        // An empty result means there is no uninstall key or no InstallLocation
                        // value, so a product registered without that value is skipped.
                        if (!string.IsNullOrEmpty(installDir))
                        {
                            //This product is installed.
                            //Remove it first.
                            Process p = new Process();
                            p.StartInfo.FileName = "msiexec.exe";
                            p.StartInfo.UseShellExecute = true;
                            // The tripled braces give literal braces around the code, e.g. /x
                            // {45F5304F-E47A-424A-8C3A-8EAEDF13F30F} /quiet.
                            p.StartInfo.Arguments = string.Format("/x {{{0}}} /quiet", productCode);
                            p.Start();
                            p.WaitForExit();

                            sw.WriteLine("end remove existing product");
                            // Stops after one removal, so later codes are never checked.
                            break;
                        }
                    }
                }
                catch (Exception ex) {
                    // The exception is only logged, so callers get no error signal.
                    sw.WriteLine(ex);
                }

                sw.Close();
            }
        }

        /// <summary>
        /// Reads InstallLocation from the product's uninstall key under local machine, returning an
        /// empty string when the key or the value is absent.
        /// </summary>
        private string GetInstallDir(string productCode)
        {
            string keyName = string.Format(
                "Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{{{0}}}\\",
                productCode);
            RegistryKey hklm = Registry.LocalMachine;
            RegistryKey rk = hklm.OpenSubKey(keyName);

            if (rk == null)
            {
                return "";
            }

            object installLocation = rk.GetValue("InstallLocation");
            rk.Close();

            if (installLocation != null)
            {
                return installLocation.ToString();
            }
            else
            {
                return "";
            }
        }

    }
}
