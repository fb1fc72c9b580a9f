/*
 * Describes a subscription target: a SubscriptionId string, a last-update time, a schedule held
 * both as a ScheduleId and as a ScanSchedule object, and scanning filters.
 */
using System;
using System.Collections.Generic;
using PrineMex.Domain.AzureScanning;
using PrineMex.Domain.ScanSchedules;


namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    public class AzureScanningTargetDto : ScanningTargetDto<ScanSchedule>
    {
        public AzureScanningTargetDto()
        {
        }
        public override int ScanningTargetId { get; set; }
        public override ScanSchedule ScanSchedule { get; set; }
        public int ScheduleId { get; set; }
        public string SubscriptionId { get; set; }
        public DateTime? LastUpdate { get; set; }
        /// <summary>
        /// Starts out empty, so a new instance needs no null check before filters are added.
        /// </summary>
        public List<AzureScanningFilter> Filters { get; set; } = new List<AzureScanningFilter>();

    }
}
