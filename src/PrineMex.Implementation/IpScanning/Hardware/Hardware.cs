using PrineMex.BL;
using PrineMex.Utilities;
using Asset = PrineMex.BaseClasses.Asset;

namespace PrineMex.IpScanning.Hardware
{
    /// <summary>
    /// Recognizes devices of a special kind from what the IP scan read of them.
    /// </summary>
    public static class Hardware
    {
        /// <summary>
        /// Currently the FTP greeting of a camera (see <see cref="FtpChecks"/>).
        /// </summary>
        public static void CheckSpecialHardware(Asset asset, IScanConfig scanConfig, IDateTimeService dateTimeService)
        {
            FtpChecks.CheckCamera(asset);
        }
    }
}
