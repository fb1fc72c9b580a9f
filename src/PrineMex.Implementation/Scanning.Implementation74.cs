using System;
using Ralvorix.Scanning;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.IpScanning;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using Newtonsoft.Json.Linq;

/// <summary>
/// Recognizes cast devices by querying their setup info endpoint on TCP 8008.
/// </summary>
internal static class ChromecastDetector
{
	public static bool TryIdentifyChromecast(IAsset asset)
	{
		bool result;
		try
		{
			if (asset.PortScanner.CheckOpenPortTcp(8008))
			{
				string json = HttpUtils.DownloadString("http://" + asset.IpAddress + ":8008/setup/eureka_info?options=detail");
				if (!string.IsNullOrEmpty(json))
				{
					JObject jobject = JObject.Parse(json);
					// All three keys must be present to treat the reply as a cast device;
					// otherwise the method returns false.
					if (jobject["cast_build_revision"] != null && jobject["mac_address"] != null && jobject["name"] != null)
					{
						// A missing "detail" object makes the indexer chain throw, which lands in
						// the outer catch and returns false.
						asset.Manufacturer = ChromecastDetector.GetSafeValue(jobject["detail"]["manufacturer"]);
						// Only a manufacturer containing "google" marks the asset as Chromecast;
						// any other maker is classed as a DLNA device.
						if (asset.Manufacturer.ToLowerInvariant().Contains("google"))
						{
							asset.AssetType = AssetTypes.Chromecast;
							asset.Manufacturer = "Google, Inc.";
						}
						else
						{
							asset.AssetType = AssetTypes.DlnaDevice;
						}
						asset.MacAddresses.AddLast(ChromecastDetector.GetSafeValue(jobject["mac_address"]));
						// The MAC address doubles as the serial number.
						asset.SerialNumber = ChromecastDetector.GetSafeValue(jobject["mac_address"]);
						asset.AssetName = ChromecastDetector.GetSafeValue(jobject["name"]);
						asset.Model = ChromecastDetector.GetSafeValue(jobject["detail"]["model_name"]);
						if (asset.Model == "Eureka Dongle" && asset.AssetType == AssetTypes.Chromecast)
						{
							asset.Model = "Chromecast";
						}
						asset.HardwareVersion = MyStrings.Trim(ChromecastDetector.GetSafeValue(jobject["cast_build_revision"]));
						if (asset.AssetType == AssetTypes.Chromecast)
						{
							asset.Location = ChromecastDetector.GetSafeValue(jobject["timezone"]);
						}
						try
						{
							// Uptime may be fractional or absent; a conversion failure is ignored
							// and leaves Uptime unchanged.
							asset.Uptime = (long)Convert.ToDouble(ChromecastDetector.GetSafeValue(jobject["uptime"]));
						}
						catch
						{
						}
						return true;
					}
				}
			}
		}
		catch (Exception ex)
		{
			Logging.DBG(ex, "Error during check chromecast", null, null, null);
		}
		result = false;
		return result;
	}

	/// <summary>
	/// Turns a missing token into an empty string so callers can call string methods without null
	/// checks.
	/// </summary>
	private static string GetSafeValue(object o)
	{
		if (o != null)
		{
			return o.ToString().Trim();
		}
		return string.Empty;
	}
}
