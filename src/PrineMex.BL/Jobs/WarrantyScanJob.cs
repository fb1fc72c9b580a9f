/*
 * Job with a one-minute interval that also triggers at startup; each run calls StartScanning on
 * the required warranty-scanning object.
 */
using System;
using PrineMex.IBL;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs {
	public class WarrantyScanJob : JobDefinition {
		private readonly IWarrantyScanning warrantyScanning;

		public WarrantyScanJob(IWarrantyScanning warrantyScanning) : base(TimeSpan.FromMinutes(1)) {
			this.warrantyScanning = warrantyScanning ?? throw new ArgumentNullException(nameof(warrantyScanning));
			TriggerOnStartup = true;
		}

		public override void Execute(JobExecutionResultEventArgs e) {
			this.warrantyScanning.StartScanning();
		}
	}
}
