/*
 * Describes a target holding an asset type, an asset group id, a DNS flag and a report string, on
 * a recurring schedule. Apart from ScanningTargetId, every member here can be null.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.ScanSchedules;


namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets
{
    public class AssetTypeScanningTargetDto : ScanningTargetDto<RecurringScanSchedule>
    {
        public AssetTypeScanningTargetDto()
        {
        }

        public override int ScanningTargetId { get; set; }
        public override RecurringScanSchedule ScanSchedule { get; set; }
        public int? Type { get; set; }
        public int? AssetType { get; set; }
        public DateTime? LastAssetTypescan { get; set; }
        public bool? Dns { get; set; }
        public int? AssetGroupId { get; set; }
        public string Report { get; set; }
        /// <summary>
        /// ErrorText and LastScanned are overridden here only to carry [NotMapped], which leaves
        /// these base members out of entity mapping for this type.
        /// </summary>
        [NotMapped]
        public override string ErrorText { get; set; }
        [NotMapped]
        public override DateTime? LastScanned { get; set; }

    }
}
