using System;

namespace PrineMex.BaseClasses
{
	/// <summary>
	/// A computer or device found by the active (directory) scan, waiting in ActiveScanner's
	/// results until its rescan time has come.
	/// </summary>
	public abstract class ActiveScanInfo
	{
		/// <summary>
		/// Set when the last directory search found the object; cleared once it is queued.
		/// </summary>
		public bool LoggedIn { get; set; }

		/// <summary>
		/// Queue at once, without waiting for the minimum rescan time.
		/// </summary>
		public bool ForceRescan { get; set; }

		/// <summary>
		/// When the object was last queued for scanning.
		/// </summary>
		public DateTime LastScan { get; set; }

		/// <summary>
		/// The organizational unit the object was found in.
		/// </summary>
		public string OU { get; set; }

		/// <summary>
		/// Queues the object for scanning; the database time is the caller's.
		/// </summary>
		public abstract void AddToScanQueue(DateTime currentDbDateTime);
	}
}
