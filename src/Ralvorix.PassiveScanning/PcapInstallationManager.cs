using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Ralvorix.PassiveScanning.Domain;

namespace Ralvorix.PassiveScanning
{
    /// <summary>
    /// Finds the installed Npcap capture driver in the Windows registry and installs it silently on request.
    /// </summary>
    public class PcapInstallationManager
    {
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\NpcapInst";
        private const string ServiceKey = @"SYSTEM\CurrentControlSet\Services\npcap";

        /// <summary>
        /// The installation with its version and files checked; null when no Npcap installation is registered.
        /// </summary>
        public PcapInstallation GetPcapInstallation()
        {
            using (var uninstall = OpenLocalMachine(UninstallKey))
            {
                if (uninstall == null)
                    return null;
                var installation = new PcapInstallation
                {
                    DisplayName = uninstall.GetValue("DisplayName")?.ToString(),
                    DisplayVersion = uninstall.GetValue("DisplayVersion")?.ToString(),
                    Publisher = uninstall.GetValue("Publisher")?.ToString(),
                    UninstallString = uninstall.GetValue("UninstallString")?.ToString(),
                    UrlInfoAbout = uninstall.GetValue("URLInfoAbout")?.ToString(),
                    UrlUpdateInfo = uninstall.GetValue("URLUpdateInfo")?.ToString(),
                    VersionMajor = uninstall.GetValue("VersionMajor")?.ToString(),
                    VersionMinor = uninstall.GetValue("VersionMinor")?.ToString(),
                };
                using (var service = OpenLocalMachine(ServiceKey))
                {
                    installation.DriverPath = service?.GetValue("ImagePath")?.ToString();
                    installation.DriverDisplayName = service?.GetValue("DisplayName")?.ToString();
                    installation.DriverGroup = service?.GetValue("Group")?.ToString();
                }
                var system = Environment.GetFolderPath(Environment.SpecialFolder.System);
                installation.VerifyInstallation(new List<string> { Path.Combine(system, "Npcap", "wpcap.dll"), Path.Combine(system, "Npcap", "Packet.dll") });
                return installation.VerifyPcapVersion();
            }
        }

        /// <summary>
        /// Runs the Npcap installer that ships beside the service (npcap*.exe) silently and waits for it; throws when
        /// there is none or it fails.
        /// </summary>
        public void InstallPcapDriverSilently()
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            var installer = Directory.GetFiles(folder, "npcap*.exe").OrderByDescending(f => f, StringComparer.OrdinalIgnoreCase).FirstOrDefault()
                ?? throw new FileNotFoundException("No Npcap installer (npcap*.exe) next to the service.", folder);
            using (var process = Process.Start(new ProcessStartInfo(installer, "/S /winpcap_mode=no") { UseShellExecute = false, CreateNoWindow = true }))
            {
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException("The Npcap installer ended with exit code " + process.ExitCode + ".");
            }
        }

        private static RegistryKey OpenLocalMachine(string subKey)
        {
            try
            {
                return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(subKey)
                    ?? RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(subKey);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
