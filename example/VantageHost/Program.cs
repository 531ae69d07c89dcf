// The Vantage service's part, and no more: loads the add-in through MEF from this folder and
// passes it one request a line of standard input, "<contract> <command> [<payload JSON>]",
// writing each response as one line of JSON to standard output.
using Lenovo.Vantage.Addin;
using Lenovo.VantageService.Utilities.Contract;
using Newtonsoft.Json;
using System;
using System.ComponentModel.Composition.Hosting;
using System.IO;

namespace VantageHost
{
    public static class Program
    {
        public static void Main()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            var container = new CompositionContainer(new AssemblyCatalog(Path.Combine(folder, "WeltaDor.dll")));
            IAddin addin = container.GetExportedValue<IAddin>();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Splitting into at most three parts keeps any spaces inside the payload JSON, and
                // RemoveEmptyEntries lets several spaces separate the contract and the command.
                string[] parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                // A line with fewer than two words gets no output line at all, so responses no
                // longer pair one-to-one with input lines.
                if (parts.Length < 2)
                {
                    continue;
                }
                var req = new Request { Contract = parts[0], Command = parts[1], Payload = parts.Length > 2 ? parts[2] : "{}" };
                Console.WriteLine(JsonConvert.SerializeObject(addin.HandleRequest(req, null)));
            }
        }
    }
}
