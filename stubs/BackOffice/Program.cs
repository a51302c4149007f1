// Starts the back-office server replacement: BackOffice.exe PORT [STORE-FOLDER]. The store folder,
// where customised themes and saved templates go, is BackOffice under the system temp folder by
// default. It serves until it is stopped.
namespace BackOffice
{
    using System;
    using System.IO;
    using System.Threading;

    internal static class Program
    {
        private static void Main(string[] args)
        {
            string StoreFolder = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "BackOffice");
            new BackOfficeServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"), StoreFolder).Start(int.Parse(args[0]));
            Console.WriteLine("Back-office server replacement on http://127.0.0.1:" + args[0] + "/, storing in " + StoreFolder);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
