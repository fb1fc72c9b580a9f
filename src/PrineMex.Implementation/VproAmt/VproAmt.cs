using System;
using System.Data;
using System.Management;
using PrineMex.Utilities.Logging;
using Asset = PrineMex.BaseClasses.Asset;

namespace PrineMex.VproAmt
{
    /// <summary>
    /// Intel vPro / AMT on a scanned Windows computer, as its Management Engine driver shows it
    /// over WMI (root\Intel_ME).
    /// </summary>
    public static class VproAmt
    {
        /// <summary>
        /// Reads the AMT provisioning state of the computer and logs it; computers without the
        /// Management Engine WMI provider have none.
        /// </summary>
        public static ProvisioningState GetVproAMT(Asset asset, IDbConnection connection)
        {
            var state = ProvisioningState.Unknown;
            try
            {
                var scope = new ManagementScope("\\\\" + asset.ScanDestination + "\\root\\Intel_ME", asset.Options);
                using (var searcher = new ManagementObjectSearcher(scope, new ObjectQuery("SELECT ProvisioningState FROM ME_System")))
                {
                    foreach (ManagementBaseObject system in searcher.Get())
                    {
                        if (system["ProvisioningState"] != null && Enum.IsDefined(typeof(ProvisioningState), Convert.ToInt32(system["ProvisioningState"])))
                        {
                            state = (ProvisioningState)Convert.ToInt32(system["ProvisioningState"]);
                        }
                    }
                }

                Logging.LogSection(LogSection.NormalScan, LogLevel.Debug, asset, "vPro AMT provisioning state: " + state);
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.NormalScan, LogLevel.Debug, asset, ex, "No vPro AMT information");
            }

            return state;
        }
    }
}
