/*
 * Resolves an asset's DNS name from its IP, excluding this scan server's name.
 */
using PrineMex.Utilities.IpAddresses;
using Ralvorix.Scanning;

internal static class DnsHelpers
{
	public static string GetDnsName(IAsset asset)
	{
		if (asset.AlreadyCheckedDnsName)
		{
			return asset.DNSName;
		}
		string dnsNameForIpAddressExcludeScanServerName = IpTools.GetDnsNameForIpAddressExcludeScanServerName(asset.IpAddress, ServiceStarter.ScanConfig.ThisServer);
		// Later calls then return DNSName instead of looking up again.
		asset.AlreadyCheckedDnsName = true;
		return dnsNameForIpAddressExcludeScanServerName;
	}
}
