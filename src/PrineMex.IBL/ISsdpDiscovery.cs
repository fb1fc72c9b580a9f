/*
 * Runs one SSDP discovery with a search time of 30 seconds by default, waits for the first
 * discovery, and checks an asset or fills it from a found device. FirstSsdpRun can be read and
 * set.
 */
namespace PrineMex.IBL {
    using Ralvorix.Scanning;
    using PrineMex.Utilities.IpScanning;

    public interface ISsdpDiscovery {
        bool FirstSsdpRun { get; set; }

        void DiscoverOnce(int searchTimeSeconds = 30);

        void WaitForFirstDiscovery();

        void CheckSsdp(IAsset asset);

        void GetAssetInfo(IAsset asset, SsdpDevice ssdpInfo);
    }
}
