using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace Ralvorix.PassiveScanning.Tools
{
    /// <summary>
    /// Pings every host of the given /24 ranges so that their replies pass the listening adapters.
    /// </summary>
    public static class Pinger
    {
        private const int PingTimeoutInMilliseconds = 1000;

        /// <summary>
        /// The keys are range prefixes such as "10.0.0."; hosts 1 to 254 of each are pinged. The
        /// pings run in the background and their answers are not awaited.
        /// </summary>
        public static void Sweep(Dictionary<string, string> subnetPrefixes)
        {
            foreach (string prefix in subnetPrefixes.Keys)
            {
                for (int host = 1; host < 255; host++)
                {
                    SendPingAsync(prefix + host);
                }
            }
        }

        private static async Task SendPingAsync(string address)
        {
            try
            {
                using (Ping ping = new Ping())
                {
                    await ping.SendPingAsync(address, PingTimeoutInMilliseconds).ConfigureAwait(false);
                }
            }
            catch
            {
            }
        }
    }
}
