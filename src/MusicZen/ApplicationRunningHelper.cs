using System.Diagnostics;
using System.Linq;

namespace MusicZen
{
    /// <summary>
    /// Tells the start screen whether another instance of MusicZen is already running.
    /// </summary>
    public static class ApplicationRunningHelper
    {
        public static bool AlreadyRunning()
        {
            Process current = Process.GetCurrentProcess();
            return Process.GetProcessesByName(current.ProcessName).Any(p => p.Id != current.Id);
        }
    }
}
