/*
 * Describes an installed packet capture library through settable string fields and derives
 * InstallState from them. The state starts as PcapInstallationMissing. VerifyPcapVersion can set
 * Missing or Obsolete and VerifyInstallation can set Ok, and neither resets a state it did not
 * choose. Call order therefore decides the result: an Obsolete verdict followed by
 * VerifyInstallation with all files present ends as Ok, while the reverse order ends as Obsolete.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using Ralvorix.PassiveScanning.Tools;

namespace Ralvorix.PassiveScanning.Domain
{
    /// <summary>
    /// Pcap (NpCap) installation class
    /// </summary>
    public class PcapInstallation
    {
        public string DisplayName { get; set; }

        public string DisplayVersion { get; set; }

        public string Publisher { get; set; }

        public string UninstallString { get; set; }

        public string UrlInfoAbout { get; set; }

        public string UrlUpdateInfo { get; set; }

        public string VersionMajor { get; set; }

        public string VersionMinor { get; set; }

        public string DriverPath { get; set; }

        public string DriverVersionMajor { get; set; }

        public string DriverVersionMinor { get; set; }

        public string DriverDisplayName { get; set; }

        public string DriverGroup { get; set; }

        public bool ArePCapFilesPresent { get; set; }

        public PcapInstallationState InstallState => _installState;

        private PcapInstallationState _installState = PcapInstallationState.PcapInstallationMissing;

        private void SetInstallState(PcapInstallationState iS)
        {
            _installState = iS;
        }

        public PcapInstallation VerifyPcapVersion()
        {
            // All four strings must be non-blank, otherwise the state becomes Missing. Version
            // parts that fail to parse count as 0.
            if (!string.IsNullOrWhiteSpace(VersionMajor) && !string.IsNullOrWhiteSpace(VersionMinor)
                                                         && !string.IsNullOrWhiteSpace(DisplayName)
                                                         && !string.IsNullOrWhiteSpace(DisplayVersion))
            {
                int major;
                int.TryParse(VersionMajor, out major);
                int minor;
                int.TryParse(VersionMinor, out minor);
                string n = StringDecryptor.Decrypt(-264973193);
                // DisplayVersion is overwritten with the first regex match, or with an empty
                // string if nothing matches.
                DisplayVersion = Regex.Match(DisplayVersion, n).ToString();

                if (
                   !DisplayName.ToLowerInvariant()
                      .Contains(StringDecryptor.Decrypt(-264973242)))
                {
                    // Compares by culture-sensitive string order rather than as numbers.
                    if (DisplayVersion.CompareTo(StringDecryptor.Decrypt(-264973228)) < 0)
                    {
                        SetInstallState(PcapInstallationState.PcapInstallationObsolete);
                    }
                }
                else
                {
                    // In this branch the state becomes Obsolete unless major is at least 4 and
                    // minor is at least 1. Passing either check leaves the state unchanged, since
                    // this method never sets Ok.
                    if (major < 4 || minor < 1)
                    {
                        SetInstallState(PcapInstallationState.PcapInstallationObsolete);
                    }
                }
            }
            else
            {
                SetInstallState(PcapInstallationState.PcapInstallationMissing);
            }

            // Returns the same instance so that construction and verification can be chained.
            return this;
        }

        public override string ToString()
        {
            return string.Format(StringDecryptor.Decrypt(-264973279),
                   EnumHelper.GetDescription<PcapInstallationState>(InstallState),
                   DisplayName,
                   DisplayVersion,
                   Publisher,
                   UninstallString,
                   UrlInfoAbout,
                   UrlUpdateInfo,
                   VersionMajor,
                   VersionMinor,
                   DriverPath,
                   DriverVersionMajor,
                   DriverVersionMinor,
                   DriverDisplayName,
                   DriverGroup,
                   ArePCapFilesPresent
                   );
        }

        /// <summary>
        /// Every listed file is checked. An empty list counts as all present and yields Ok. A
        /// missing file leaves both ArePCapFilesPresent and the state as they were, and a null list
        /// throws.
        /// </summary>
        public void VerifyInstallation(List<string> requiredFiles)
        {
            bool installFilesExist = true;
            foreach (string requiredFile in requiredFiles)
            {
                if (!File.Exists(requiredFile))
                {
                    installFilesExist = false;
                }
            }

            if (installFilesExist)
            {
                ArePCapFilesPresent = true;
                SetInstallState(PcapInstallationState.PcapInstallationOk);
            }
        }
    }
}
