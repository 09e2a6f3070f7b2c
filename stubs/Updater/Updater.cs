/*
 * A stand-in of the maker's update program (Updater.exe), written for this project: the
 * synchronisation's version step starts it beside the program as
 *
 *   Updater.exe "INSTALLER" PROGRAM-NAME
 *
 * and then ends the program. It waits until no process runs PROGRAM-NAME.exe, records in
 * Updater.log beside itself what it was asked to install, and ends; it installs nothing.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;

class Updater
{
    static void Main(string[] args)
    {
        while (Running(args[1] + ".exe"))
        {
            Thread.Sleep(100);
        }
        // The program starts <folder>\Updater.exe; Mono's base directory then ends at the folder's
        // parent, while GetFullPath reads the backslash as a separator.
        File.AppendAllText(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(typeof(Updater).Assembly.Location)), "Updater.log"),
            DateTime.Now.ToString("s") + " install \"" + args[0] + "\" for " + args[1] + Environment.NewLine);
    }

    /// <summary>
    /// Whether a process's command line names the program. Under Mono every managed program is
    /// named mono-sgen to other processes, so they are told apart by /proc/PID/cmdline (Linux).
    /// </summary>
    static bool Running(string exe)
    {
        foreach (string dir in Directory.GetDirectories("/proc").Where(d => char.IsDigit(Path.GetFileName(d)[0])))
        {
            try
            {
                if (File.ReadAllText(dir + "/cmdline").Split('\0').Any(a => a == exe || a.EndsWith("/" + exe)))
                {
                    return true;
                }
            }
            catch (IOException)
            {
                // the process has ended meanwhile
            }
        }
        return false;
    }
}
