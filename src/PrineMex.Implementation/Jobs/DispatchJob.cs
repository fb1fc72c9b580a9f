/*
 * Keeps computer-scan and IP-scan worker threads topped up to their configured limits on each job
 * run. A run first prunes dead threads from the shared computer thread list and drops their
 * lowercased names from the process table. It then dequeues assets and registers one thread per
 * asset until ComputerThreads is reached or the queue is empty. It does the same for IP threads up
 * to IpScanThreads; each IP thread pings, or looks up a MAC for, one address and passes a
 * reachable one to IpScanner as an IP-keyed asset. Thread lists, the process table and the wait
 * queues are read and changed only inside the lock objects their owners expose.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Collections.Generic;
using Ralvorix;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities;
using PrineMex.BL;
using PrineMex.BL.Helper;
using PrineMex.BaseClasses;
using PrineMex.Helper;
using PrineMex.Domain;
using PrineMex.IBL;
using PrineMex.Queue;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Threading;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Jobs;
using PrineMex.Interfaces;
using Asset = PrineMex.BaseClasses.Asset;

namespace PrineMex.Jobs
{
	/// <summary>
	/// Holds the services it dispatches through, plus two counters that cache list sizes so the
	/// loop conditions can be checked without holding a lock.
	/// </summary>
	public class DispatchJob : JobDefinition
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] 
		private readonly IScanConfig scanConfig;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly ISsdpDiscovery ssdpDiscovery;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IThreadListManager threadListManager;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IProcessTableManager processTableManager;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] 
		private readonly IComputerWaitQueue computerWaitQueue;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IScanProgressManager scanProgressManager;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IIpWaitQueue ipWaitQueue;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] 
		private readonly IComputerScanning computerScanning;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IDateTimeService dateTimeService;
		/// <summary>
		/// Snapshot of MyThreadList.Count, refreshed under LockMyThreadList after pruning and after
		/// each added thread; it bounds the computer dispatch loop.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int computerThreadCount = 0;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int ipThreadCount = 0;
		/// <summary>
		/// Lowercased names of computer threads found dead in the current run; cleared at the start
		/// of each run and used to prune the process table.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly List<string> finishedThreadNames = new List<string>();
		
		
		/// <summary>
		/// Every dependency is required, and a null one throws ArgumentNullException with its name;
		/// the base gets a 500 ms span, and TriggerOnStartup is set to true.
		/// </summary>
		public DispatchJob(IScanConfig scanConfig, ISsdpDiscovery ssdpDiscovery, IThreadListManager threadListManager, IProcessTableManager processTableManager, IComputerWaitQueue computerWaitQueue, IScanProgressManager scanProgressManager, IIpWaitQueue ipWaitQueue, IComputerScanning computerScanning, IDateTimeService dateTimeService) : base(TimeSpan.FromMilliseconds(500.0), default, true)
		{
			this.scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
			this.ssdpDiscovery = ssdpDiscovery ?? throw new ArgumentNullException("ssdpDiscovery");
			this.threadListManager = threadListManager ?? throw new ArgumentNullException("threadListManager");
			this.processTableManager = processTableManager ?? throw new ArgumentNullException("processTableManager");
			this.computerWaitQueue = computerWaitQueue ?? throw new ArgumentNullException("computerWaitQueue");
			this.scanProgressManager = scanProgressManager ?? throw new ArgumentNullException("scanProgressManager");
			this.ipWaitQueue = ipWaitQueue ?? throw new ArgumentNullException("ipWaitQueue");
			this.computerScanning = computerScanning ?? throw new ArgumentNullException("computerScanning");
			this.dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
			base.TriggerOnStartup = true;
			// Both shared thread lists are emptied when the job is built, so leftover entries are
			// not counted against the thread limits.
			lock (this.threadListManager.LockMyThreadList)
			{
				this.threadListManager.MyThreadList.Clear();
			}
			lock (this.threadListManager.LockIpThreadList)
			{
				this.threadListManager.IpThreadList.Clear();
			}
		}

		public override void Execute(JobExecutionResultEventArgs e)
		{
			// Without a license the run ends before any list, table or queue is touched.
			if (!this.scanConfig.LicenseCache.HasLicense)
			{
				Logging.LogOnce(LogSection.DISPATCH_WMI, LogLevel.Debug, "Dispatch of IP and computer scans: no license, nothing is dispatched");
				return;
			}
			
			// Invariant culture is set on the job thread, so formatting here does not depend on
			// the machine locale.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			ThreadExceptionHandler threadExceptionHandler = new ThreadExceptionHandler();

			// Dispatch waits on the first SSDP discovery before any scan thread is created.
			this.ssdpDiscovery.WaitForFirstDiscovery();

			lock (this.threadListManager.LockMyThreadList)
			{
				try
				{
					this.finishedThreadNames.Clear();
					// Walks from the end so RemoveAt(i) does not shift entries not yet visited;
					// e.g. with 3 entries where index 1 is dead, removing it still leaves index 0
					// to check.
					int lastIndex = this.threadListManager.MyThreadList.Count - 1;
					for (int i = lastIndex; i >= 0; i +=-1)
					{
						if (!this.threadListManager.MyThreadList[i].TheThread.IsAlive)
						{
							// Names are lowercased so they can match the process table keys, which
							// are added as AssetUnique.ToLower().
							this.finishedThreadNames.Add(MyStrings.LCase(this.threadListManager.MyThreadList[i].TheThread.Name));
							this.threadListManager.MyThreadList.RemoveAt(i);
						}
					}
					// The live count after pruning is the starting point for how many new computer
					// threads may be added.
					this.computerThreadCount = this.threadListManager.MyThreadList.Count;
				}
				catch (Exception ex)
				{
					Logging.DBG(ex, "Error adding thread to process remove list during dispatch");
				}
			}

			// The process table is pruned under its own lock after the thread-list lock is
			// released, so the two locks are not held together here.
			lock (this.processTableManager.LockProcessTable)
			{
				if (this.finishedThreadNames.Count > 0)
				{
					foreach (string threadName in this.finishedThreadNames)
					{
						try
						{
							if (this.processTableManager.ProcessTable.ContainsKey(threadName))
							{
								this.processTableManager.ProcessTable.Remove(threadName);
							}
						}
						catch (Exception ex)
						{
							Logging.DBG(ex, "Error removing process from process table during dispatch");
						}
					}
				}
			}
			// Fills up to ComputerThreads and leaves through break once the wait queue is empty;
			// e.g. a limit of 10 with 7 live threads allows at most 3 dequeues this run.
			while (this.computerThreadCount < this.scanConfig.ComputerThreads)
			{
				Asset asset = null;
				lock (this.computerWaitQueue.LockObject)
				{
					try
					{
						// Count and Dequeue run under the queue's lock, so the queue cannot be
						// emptied between the check and the dequeue.
						if (this.computerWaitQueue.Count > 0)
						{
							asset = this.computerWaitQueue.Dequeue();
						}
						else
						{
							break;
						}
					}
					catch (Exception ex)
					{
						Logging.DBG(ex, "Error dequeuing asset during dispatch");
					}
				}
				
				if (asset != null)
				{
					lock (this.processTableManager.LockProcessTable)
					{
						try
						{
							// Discovery-method assets are not recorded. Others are keyed by
							// lowercased AssetUnique with the IP address as the value, and an
							// existing key is left unchanged.
							if (asset.ScanMethod != ScanMethod.Discovery && !this.processTableManager.ProcessTable.ContainsKey(asset.AssetUnique.ToLower()))
							{
								this.processTableManager.ProcessTable.Add(asset.AssetUnique.ToLower(), asset.IpAddress);
							}
						}
						catch (Exception ex)
						{
							Logging.DBG(ex, "Error adding asset " + asset.AssetUnique + " to process table during dispatch");
						}
					}
				}
				
				if (asset != null)
				{
					// Progress is marked Dispatching before the thread is built.
					this.scanProgressManager.UpdateScan(asset.AssetUnique, ScanProgressType.Dispatching);

					Threadinfo assetInfo = new Threadinfo();
					assetInfo.Asset = asset;
					try
					{
						// Each thread runs ScanOneComputer with a Threadinfo holding the asset,
						// and is stamped with the database time as its start time.
						ScanThread scanThread = new ScanThread()
						{
							Starttime = this.dateTimeService.GetDatabaseDateTime(),
							TheThread = ThreadComputer.CreateThread(this.computerScanning.ScanOneComputer, assetInfo)
						};
						lock (this.threadListManager.LockMyThreadList)
						{
							try
							{
								this.threadListManager.MyThreadList.Add(scanThread);
							}
							catch
							{
							}
						}
					}
					catch (Exception ex)
					{
						Logging.DBG(ex, "Error adding thread to my thread list during dispatch");
					}
				}
				// The count is re-read from the list rather than incremented, so an asset whose
				// thread failed to register does not take a slot.
				lock (this.threadListManager.LockMyThreadList)
				{
					this.computerThreadCount = this.threadListManager.MyThreadList.Count;
				}
			}

			// Dead IP threads are pruned back to front in the same way, but their names are not
			// collected.
			lock (this.threadListManager.LockIpThreadList)
			{
				try
				{
					int lastIndex = this.threadListManager.IpThreadList.Count - 1;
					for (int i = lastIndex; i >= 0; i +=-1)
					{
						if (!this.threadListManager.IpThreadList[i].TheThread.IsAlive)
						{
							this.threadListManager.IpThreadList.RemoveAt(i);
						}
					}
					this.ipThreadCount = this.threadListManager.IpThreadList.Count;
				}
				catch (Exception ex)
				{
					Logging.DBG(ex, "Error removing ip from ip thread list during dispatch");
				}
			}

			// Fills up to IpScanThreads and breaks when the IP wait queue is empty.
			while (this.ipThreadCount < this.scanConfig.IpScanThreads)
			{
				IpAddressToScan ipAddressToScan = null;
				lock (this.ipWaitQueue.LockObject)
				{
					if (this.ipWaitQueue.Count > 0)
					{
						ipAddressToScan = this.ipWaitQueue.Dequeue();
						// The address joins IpProcessList under the IP queue's lock; the thread
						// removes it under the same lock when it finishes.
						this.scanProgressManager.IpProcessList.Add(ipAddressToScan.IPToPing);
					}
					else
					{
						break;
					}
				}
				if (!(ipAddressToScan == null))
				{
					var ipThreadInfo = new IPThreadInfo()
					{
						NewScanIp = ipAddressToScan
					};

					try
					{
						this.scanProgressManager.UpdateScan(ipAddressToScan.IPToPing, ScanProgressType.Pinging);
						var newScanThread = new ScanThread
						{
							Starttime = dateTimeService.GetDatabaseDateTime(),
							TheThread = ThreadIPAddress.CreateThread((ipThread) => {
								
								// Culture is per thread, so the scan thread sets invariant culture
								// for itself.
								Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
								new ThreadExceptionHandler();

								var newScanIp = ipThread.NewScanIp;
								try
								{
									// An address inside any TsysIPExclude range is neither pinged
									// nor scanned; it only counts as processed.
									var pingIp = !scanConfig.TsysIPExclude.GetData().Any(a => a.InRange(newScanIp.IPToPing));
									var pingTTL = 0;
									// With Dontping set, a non-excluded address skips the ping and
									// is scanned as if it were alive. A failed ping falls back to
									// a MAC lookup, and any non-empty MAC counts as alive and
									// becomes the asset's first MAC address.
									if (pingIp && !newScanIp.Dontping)
									{
										pingIp = DeviceHelpers.IsServerAlive(newScanIp.IPToPing, newScanIp.PingTimeOut, out pingTTL);
										
										if(!pingIp)
										{
											bool isNewMac;
											newScanIp.MacAddress = DeviceHelpers.GetMacAddress(IPAddress.Parse(newScanIp.IPToPing), out isNewMac, 2, false);
											if (!String.IsNullOrEmpty(newScanIp.MacAddress))
												pingIp = true;
										}
									}

									if (pingIp)
									{
										var assetUnique = new Asset
										{
											DontPing = newScanIp.Dontping,
											SavePingedIP = newScanIp.SavePingedIP
										};
										try
										{
											assetUnique.AssetUnique = "IP__" + newScanIp.IPToPing;
											assetUnique.ScanOnIP = true;
											assetUnique.IpAddress = newScanIp.IPToPing;
											assetUnique.IPIgnoreWindows = newScanIp.IPIgnoreWindows;
											assetUnique.IPIgnoreKnownWindows = newScanIp.IPIgnoreKnownWindows;
											assetUnique.NoSsh = newScanIp.NoSsh;
											assetUnique.SshPort = newScanIp.SshPort;
											assetUnique.SipPort = newScanIp.SipPort;
											assetUnique.ScanMethod = newScanIp.ScanMethod;
											assetUnique.ScanMethodDescription = newScanIp.ScanMethodDescription;
											assetUnique.LoggedOn = dateTimeService.GetDatabaseDateTime();
											assetUnique.PingTimeoutSeconds = newScanIp.PingTimeOut;
											assetUnique.PingTTL = pingTTL;
											ExtraDebugInfoEx.SetDebugField(ref assetUnique.DebugInfo.CustTTL, pingTTL.ToString(), scanConfig);

											if (!String.IsNullOrEmpty(newScanIp.MacAddress))
												assetUnique.MacAddresses.AddFirst(newScanIp.MacAddress);
											
											IpScanner.ScanAsset(assetUnique, scanConfig, dateTimeService);
										}
										catch (Exception ex)
										{
											Logging.Info(ex, "Error setting the asset during the pinger");
										}
										// Runs after each reachable address, even when building or
										// scanning the asset threw.
										Memory.ForceGarbageCollector(scanConfig);
									}
									else
										scanConfig.IncrementTotalProcessed();

								}
								catch (Exception ex)
								{
									Logging.DBG(ex, "Error during the pinger");
								}

								// Cleanup sits outside the try, so the address leaves scan
								// progress and IpProcessList whether it was reachable, unreachable
								// or hit a caught exception.
								scanProgressManager.DeleteScan(newScanIp.IPToPing);
								lock (ipWaitQueue.LockObject)
								{
									scanProgressManager.IpProcessList.Remove(newScanIp.IPToPing);
								}
							}, ipThreadInfo)
						};

						lock (this.threadListManager.LockIpThreadList)
						{
							this.threadListManager.IpThreadList.Add(newScanThread);
						}
					}
					catch (Exception ex)
					{
						Logging.DBG(ex, "Error adding ip to ip thread list during dispatch");
					}
				}
				lock (this.threadListManager.LockIpThreadList)
				{
					// As with computer threads, the count comes from the list, so an IP thread
					// that failed to register does not use a slot.
					this.ipThreadCount = this.threadListManager.IpThreadList.Count;
				}
			}
		}
	}
}
