using System.Diagnostics;

namespace PrineMex.Utilities
{
    public static class CommandLine
    {
        /// <summary>
        /// Runs the commands one after the other in a shell process of their own, which goes on running when this
        /// process ends (so a service can stop and start itself).
        /// </summary>
        public static void ExecuteCommandOutOfProcess(params string[] commands)
        {
            var startInfo = new ProcessStartInfo("cmd.exe", "/c " + string.Join(" & ", commands))
            {
                UseShellExecute = false,
                CreateNoWindow = true
            };
            Process.Start(startInfo);
        }
    }
}
