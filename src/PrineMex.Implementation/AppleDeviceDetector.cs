/*
 * Reports a likely Apple device: the manufacturer is empty or contains apple, the ping TTL is at
 * most 64, and TCP port 62078 and UDP port 5353 are both open.
 */
using Ralvorix.Scanning;

internal sealed class AppleDeviceDetector
{
    public static bool IsAppleDevice(IAsset asset)
    {
        if (!string.IsNullOrEmpty(asset.Manufacturer) &&
            !asset.Manufacturer.ToLowerInvariant().Contains("apple"))
        {
            return false;
        }

        if (asset.PingTTL > 64 && asset.PingTTL != 0)
        {
            return false;
        }

        return asset.PortScanner.CheckOpenPortTcp(62078) && asset.PortScanner.CheckOpenPortUdp(5353, 0);
    }
}
