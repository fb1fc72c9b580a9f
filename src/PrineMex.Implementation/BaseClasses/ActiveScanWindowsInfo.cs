/*
 * Turns a Windows computer found by directory scanning into an Asset and adds it to the scan
 * progress queue. The asset is marked as part of a domain and as scanned by active scan through
 * Active Directory scanning. The database time passed in is stored as its last logon time.
 */
using PrineMex.DL;
using PrineMex.Domain.Enums;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace PrineMex.BaseClasses
{
	public class ActiveScanWindowsInfo : ActiveScanInfo
	{
		[SuppressMessage("Usage", "CC0022:Should dispose object", Justification = "Database is not intended to be disposed.")]
		public ActiveScanWindowsInfo() : base() { }

		public string Netbiosname
		{
			get { return netbiosname; }
			set { netbiosname = value; }
		}

		public string Domain
		{
			get { return domain; }
			set { domain = value; }
		}

		public string FQDN
		{
			get { return fqdn; }
			set { fqdn = value; }
		}

		[SuppressMessage("Usage", "CC0022:Should dispose object", Justification = "Database is not intended to be disposed.")]
		public override void AddToScanQueue(DateTime currentDbDateTime)
		{
			Asset asset = new Asset();
			asset.AssetName = Netbiosname;
			asset.Domain = Domain;
			asset.FQDN = FQDN;
			asset.OU = OU;
			asset.LoggedOn = currentDbDateTime;
			asset.PartOfDomain = true;
			// The unique key joins the domain, the NetBIOS name and the site id with backslashes;
			// for example, domain CORP, name PC01 and site 2 give CORP\PC01\2.
			asset.AssetUnique = Domain + "\\" + Netbiosname + "\\" + ServiceStarter.ScanConfig.SiteId;
			asset.ScanMethod = ScanMethod.activescan;
			asset.ScannedBy = ScannedBy.ActiveDirectoryScanning;
			asset.ScanMethodDescription = OU + " " + Domain + "\\" + Netbiosname;
			// An asset whose name is empty is still built, but it is not queued.
			if (asset.AssetName != string.Empty)
			{
				Logging.LogSection(LogSection.DISPATCH_WMI, LogLevel.DBG, "Adding " + asset.AssetUnique + " to scan queue");

				ServiceStarter.ScanProgressManager.AddComputerToQueue(asset, false);
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string netbiosname;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string domain;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string fqdn;
	}
}
