/*
 * Queues an active scan for one device that is identified only by its IP address, with the OU and
 * the IP as the scan description.
 */
using System;
using System.Diagnostics;
using PrineMex.Utilities.Data;
using PrineMex.DL;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Logging;
using System.Diagnostics.CodeAnalysis;

namespace PrineMex.BaseClasses
{
	[SuppressMessage("Usage", "CC0022:Should dispose object", Justification = "Database is not intended to be disposed.")]
	public class ActiveScanDeviceInfo : ActiveScanInfo
	{
		[SuppressMessage("Usage", "CC0022:Should dispose object", Justification = "Database is not intended to be disposed.")]
		public ActiveScanDeviceInfo() : base() { }

		public string IP
		{
			get { return ip; }
			set { ip = value; }
		}

		public override void AddToScanQueue(DateTime currentDbDateTime)
		{
			// A null, empty or whitespace IP is skipped without logging, so nothing is queued for
			// it.
			if (string.IsNullOrWhiteSpace(IP)) return;
			Logging.LogSection(LogSection.DISPATCH_WMI, LogLevel.DBG, "Adding device " + IP + " to scan queue");
			AssetRescanner.EnqueueIpScan(IP, ScanMethod.activescan, OU + " " + IP, false, true);
		}


		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string ip;
	}
}
