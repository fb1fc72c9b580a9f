using System;
using System.Diagnostics;
using System.Linq;
using Http.Configuration;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.HTTP.Configuration
{
    /// <summary>
    /// Prepares HTTP.sys for the service's HTTPS listener.
    /// </summary>
    public static class CertificateManager
    {
        /// <summary>
        /// Reserves https://+:port/ for everyone unless it is reserved already. Outside Windows there is no HTTP.sys
        /// and nothing to reserve. Throws when netsh refuses, so the listener falls back to HTTP.
        /// </summary>
        public static void AddUrlAcl(IScanConfig scanConfig, int port)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;
            var url = "https://+:" + port + "/";
            if (UrlReservation.GetAll().Any(r => string.Equals(r.Url, url, StringComparison.OrdinalIgnoreCase)))
                return;
            Logging.LogSection(LogSection.System, LogLevel.Debug, "Reserving " + url + " for " + scanConfig.ThisServer);
            var start = new ProcessStartInfo("netsh", "http add urlacl url=" + url + " sddl=D:(A;;GX;;;WD)") { UseShellExecute = false, CreateNoWindow = true };
            using (var process = Process.Start(start))
            {
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException("Reserving " + url + " failed with exit code " + process.ExitCode + ".");
            }
        }
    }
}
