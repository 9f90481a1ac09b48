using System;
using System.IO;
using RemoveProduct;

namespace RemoveProductExample
{
    /// <summary>
    /// Example caller of ProductRemover: removes the first earlier release found in the
    /// registry's Uninstall keys through msiexec, then shows the log it wrote.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            new ProductRemover().RemoveExistingProduct();

            Console.WriteLine("updatedata.log:");
            Console.Write(File.ReadAllText("c:\\updatedata.log"));
        }
    }
}
