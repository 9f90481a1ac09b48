using System;
using System.IO;
using Veldedex.Tools;

namespace VeldedexExample
{
    /// <summary>
    /// Example caller of Veldedex.Tools: formats a few fund values, keeps the given cookies
    /// for the upload address through CookieManager, and uploads a file with UploadFile.
    /// Usage: VeldedexExample.exe file url [name=value ...]
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            string[][] samples = {
                new[] { "8650.5", "marketvalue" }, new[] { "12345.6", "totalcost" },
                new[] { "250000000", "floatearn" }, new[] { "1.23456", "nav" },
                new[] { "30000", "share" }, new[] { "", "nav" }, new[] { "abc", "nav" } };
            foreach (string[] s in samples)
                Console.WriteLine("{0,-12} {1,-10} -> {2}", s[1], s[0], DataFormat.getFormattedValue(s[0], s[1]));

            if (args.Length < 2)
            {
                Console.WriteLine("usage: VeldedexExample.exe file url [name=value ...]");
                return 1;
            }
            for (int i = 2; i < args.Length; i++)
            {
                int k = args[i].IndexOf('=');
                CookieManager.setIECookie(args[1], args[i].Substring(0, k), args[i].Substring(k + 1));
            }
            Console.WriteLine("cookies: " + CookieManager.getIECookie(args[1]).Trim());
            Console.WriteLine("server: " + new UploadFile().Upload(args[0], args[1]));
            return 0;
        }
    }
}
