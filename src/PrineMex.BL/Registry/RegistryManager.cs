/*
 * Maps application settings to fixed registry locations under HKEY_LOCAL_MACHINE through
 * Registry3264Bit. The hash and asset-state methods first probe the AssetState value under the
 * smart installer key and use that key when it holds non-whitespace text. Otherwise they use the
 * Inno Setup values. The compact database path and error code always use the Inno uninstall key.
 * GetTlsResult works out whether an SCHANNEL protocol counts as usable, using OS-version defaults
 * where registry values are absent.
 */
using System;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using Microsoft.Win32;

namespace PrineMex.BL.Registry
{
    /// <summary>
    /// Values live in one of two places. When the smart installer's AssetState value is present,
    /// the Ralvorix_smart1 key is used; otherwise the older Inno Setup locations are used.
    /// </summary>
    public class RegistryManager : IRegistryManager
    {
        /// <summary>
        /// the registry hash(tea hash)
        /// </summary>
        public const string HashSubKeyName = "Software\\ralvorix";
        /// <summary>
        /// Has the same text as AssetStateValueName. Note that HashSubKeyName and
        /// RalvorixUninstallSubKeyName are different keys.
        /// </summary>
        public const string HashValueName = "Inno Setup CodeFile: AssetState";

        /// <summary>
        /// the registry for uninstalling
        /// </summary>
        public const string RalvorixUninstallSubKeyName= "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\Ralvorix_is1";

        /// <summary>
        /// Value names under the Inno uninstall key; AssetStateValueName has the same text as
        /// HashValueName.
        /// </summary>
        public const string AssetStateValueName = "Inno Setup CodeFile: AssetState";
        public const string CompactDatabasePathValueName = "Inno Setup CodeFile: CEPath";
        public const string ErrorCodeName = "Inno Setup CodeFile: Errorcode";

        /// <summary>
        /// the registry hash(sha256)
        /// </summary>
        public const string SmartHashSubKeyName = @"SOFTWARE\Ralvorix_smart1";
        /// <summary>
        /// Value names under the smart installer key, whose path text equals
        /// SmartRalvorixInstallSubKeyName.
        /// </summary>
        public const string SmartHashValueName = "AssetStateHash";

        /// <summary>
        /// the registry for uninstalling and version check on inno release
        /// </summary>
        public const string SmartRalvorixInstallSubKeyName = @"SOFTWARE\Ralvorix_smart1";
        public const string SmartAssetStateValueName = "AssetState";
        // Inno release:
        public const string SmartDisplayVersion = "DisplayVersion";

        /// <summary>
        /// Return the value of the specified sub key of the Ralvorix inno registry
        /// This key is populated when a smart installation is performed
        /// </summary>
        /// <param name="keyName">Registry key name ie DisplayVersion</param>
        /// <returns>Registry key content</returns>
        public string GetSmartInstallerInfoFromRegistry(string keyName)
        {
            // Returns an empty string when the key or value is missing, which the callers below
            // treat as "no smart install".
            return Registry3264Bit.Read32BitStringFromRegistry(RegistryHive.LocalMachine, SmartRalvorixInstallSubKeyName, keyName);
        }

        public string GetRegistryHash()
        {
            // The smart key is chosen only when its AssetState value is non-whitespace. If the
            // probe is empty, the hash is read from the Inno value under Software\ralvorix.
            if (!string.IsNullOrWhiteSpace(GetSmartInstallerInfoFromRegistry(SmartAssetStateValueName)))
            {
                return Registry3264Bit.Read32BitStringFromRegistry(RegistryHive.LocalMachine, SmartRalvorixInstallSubKeyName, SmartHashValueName);
            }
            return Registry3264Bit.Read32BitStringFromRegistry(RegistryHive.LocalMachine, HashSubKeyName, HashValueName);
        }

        public void SetRegistryHash(string hash)
        {
            // Writes follow the same probe as reads, so a hash always goes to the location
            // GetRegistryHash reads from. The write is skipped quietly if that key does not exist.
            if (!string.IsNullOrWhiteSpace(GetSmartInstallerInfoFromRegistry(SmartAssetStateValueName)))
            {
                Registry3264Bit.Write32BitStringToRegistry(RegistryHive.LocalMachine, SmartRalvorixInstallSubKeyName, SmartHashValueName, hash);
                return;
            }
            Registry3264Bit.Write32BitStringToRegistry(RegistryHive.LocalMachine, HashSubKeyName, HashValueName, hash);
        }

        public string GetAssetStateFromRegistry()
        {
            // get the asset state from the new registry location
            if (!string.IsNullOrWhiteSpace(GetSmartInstallerInfoFromRegistry(SmartAssetStateValueName)))
            {
                return Registry3264Bit.Read32BitStringFromRegistry(RegistryHive.LocalMachine, SmartRalvorixInstallSubKeyName, SmartAssetStateValueName);
            }
            // The Inno fallback reads the asset state from the uninstall key, not from
            // HashSubKeyName, even though the value name text is the same.
            return Registry3264Bit.Read32BitStringFromRegistry(RegistryHive.LocalMachine, RalvorixUninstallSubKeyName, HashValueName);
        }

        public void WriteAssetStateToRegistry(string assetState)
        {
            // write the asset state to the new registry location
            if (!string.IsNullOrWhiteSpace(GetSmartInstallerInfoFromRegistry(SmartAssetStateValueName)))
            {
                Registry3264Bit.Write32BitStringToRegistry(RegistryHive.LocalMachine, SmartRalvorixInstallSubKeyName, SmartAssetStateValueName, assetState);
                return;
            }
            Registry3264Bit.Write32BitStringToRegistry(RegistryHive.LocalMachine, RalvorixUninstallSubKeyName, HashValueName, assetState);
        }
        
        public string GetCompactDatabasePathFromRegistry()
        {
            return Registry3264Bit.Read32BitStringFromRegistry(RegistryHive.LocalMachine, RalvorixUninstallSubKeyName, CompactDatabasePathValueName);
        }

        public void DeleteCompactDatabasePathFromRegistry()
        {
            Registry3264Bit.DeleteFromRegistry(RegistryHive.LocalMachine, RalvorixUninstallSubKeyName, CompactDatabasePathValueName);
        }

        /// <summary>
        /// Stored as the decimal string of the code, for example 5 becomes "5".
        /// </summary>
        public void WriteErrorCodeToRegistry(int errorCode)
        {
            Registry3264Bit.Write32BitStringToRegistry(RegistryHive.LocalMachine, RalvorixUninstallSubKeyName, ErrorCodeName, errorCode.ToString());
        }

        /// <summary>
        /// The path is appended to the SCHANNEL Protocols key, for example a protocol name followed
        /// by Client. The result is true only when the protocol is enabled and not disabled by
        /// default.
        /// </summary>
        public bool GetTlsResult(string path)
        {
            try
            {
                RegistryKey protocolKey;
                var result = false;
                protocolKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\SecurityProviders\SCHANNEL\Protocols\" + path);

                if (protocolKey != null)
                {
                    var isWindows8To10 = IsWindows8To10();
                    var isEnabled = false;
                    var isDisabledByDefault = false;
                    var enabledValue = protocolKey.GetValue("Enabled");
                    var disabledByDefaultValue = protocolKey.GetValue("DisabledByDefault");

                    // A missing Enabled value counts as enabled only on Windows 8 to 10. Any
                    // stored value other than the text "0" counts as enabled.
                    if (enabledValue == null)
                        isEnabled = isWindows8To10;
                    else
                        isEnabled = enabledValue.ToString() != "0";

                    // A missing DisabledByDefault value counts as disabled on any OS outside
                    // Windows 8 to 10. For example, on Windows 7 with Enabled=1 and no
                    // DisabledByDefault, the result is false.
                    if (disabledByDefaultValue == null)
                        isDisabledByDefault = !isWindows8To10;
                    else
                        isDisabledByDefault = disabledByDefaultValue.ToString() != "0";

                    result = isEnabled && !isDisabledByDefault;
                }
                else
                {
                    // When there is no protocol key at all, the OS version alone decides.
                    result = IsWindows8To10();
                }

                return result;
            }
            catch
            {
                // Any exception while reading also falls back to the OS-version default.
                return IsWindows8To10();
            }
        }

        /// <summary>
        /// Builds a "Major.Minor" string from the running OS version and maps it through
        /// Utils.GetWindowsVersion. Only the Windows 8, 8.1 and 10 results give true.
        /// </summary>
        private static bool IsWindows8To10()
        {
            var windowsVersion = Utils.GetWindowsVersion($"{Environment.OSVersion.Version.Major}.{Environment.OSVersion.Version.Minor}");
            switch (windowsVersion)
            {
                case WindowsVersion.Windows_Vista:
                case WindowsVersion.Windows_7:
                    return false;
                case WindowsVersion.Windows_8:
                case WindowsVersion.Windows_8_1:
                case WindowsVersion.Windows_10:
                    return true;
                default:
                    return false;
            }
        }
    }
}
