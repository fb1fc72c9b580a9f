/*
 * Wraps IpScanMaster.StartMaster as a job: each run passes the injected scan config, database,
 * date-time service and first-run helper straight through, and the job keeps no state of its own
 * between runs.
 */
using System;
using PrineMex.BL;
using PrineMex.Utilities.Data;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using PrineMex.Utilities.BaseClasses;
using PrineMex.BaseClasses;
using PrineMex.Helper;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities;
using PrineMex.IBL.Helper;

namespace PrineMex.Jobs
{
	public class IpMasterJob : JobDefinition
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IFirstRunHelper firstRunHelper;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IScanConfig scanConfig;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IDB db;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IDateTimeService dateTimeService;

		/// <summary>
		/// All four dependencies are required, and a null one throws ArgumentNullException; the
		/// base gets a ten-second span, and, unlike the event log job, TriggerOnStartup is set to
		/// true.
		/// </summary>
		public IpMasterJob(IScanConfig scanConfig, IDB db, IDateTimeService dateTimeService, IFirstRunHelper firstRunHelper) : base(TimeSpan.FromSeconds(10.0), default, true)
		{
			this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException("firstRunHelper");
			this.scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
			this.db = db ?? throw new ArgumentNullException("db");
			this.dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
			base.TriggerOnStartup = true;
		}

		public override void Execute(JobExecutionResultEventArgs e)
		{	
			IpScanMaster.StartMaster(this.scanConfig, this.db, this.dateTimeService, this.firstRunHelper);
		}
	}
}
