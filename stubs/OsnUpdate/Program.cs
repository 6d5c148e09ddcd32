// Stand-in for LoPolis.OsnUpdate.exe, the maker's updater of the launcher (it cannot be had).
// LoPolis_1.exe downloads its changed files into tmp\, starts this program with "LoPolis_UPD" and
// ends. The stand-in waits until the launcher that started it has ended, then starts LoPolis_1.exe
// from its own folder again, whose ScanTemp moves tmp\* in. Nothing else.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace LoPolis.OsnUpdate
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 1 || args[0] != "LoPolis_UPD")
                return 1;

            while (ZaganjalnikTece())
                Thread.Sleep(100);

            Process.Start(Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "LoPolis_1.exe"));
            return 0;
        }

        /// <summary>
        /// Whether the launcher that started this program still runs: under Mono every program is
        /// the process mono-sgen, and when the launcher ends, this process is handed to another
        /// parent (Linux, /proc).
        /// </summary>
        static bool ZaganjalnikTece()
        {
            string stat = File.ReadAllText("/proc/self/stat");
            int stars = int.Parse(stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1]);
            try
            {
                return Process.GetProcessById(stars).ProcessName == Process.GetCurrentProcess().ProcessName;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }
}
