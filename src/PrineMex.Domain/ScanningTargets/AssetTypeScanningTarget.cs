using System;
using PrineMex.Domain;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Entity mapped by AssetTypeScanningTargetMap.
    /// </summary>
    public class AssetTypeScanningTarget : ScanningTarget<RecurringScanSchedule>
    {
        public int? Type { get; set; }

        public int? AssetType { get; set; }

        public DateTime? LastAssetTypescan { get; set; }

        public bool? DNS { get; set; }

        public virtual AsServer ScanningServer { get; set; }

        public virtual SystemReport SystemReport { get; set; }

        public virtual AssetGroup AssetGroup { get; set; }

        public string Report { get; set; }

        public int? AssetGroupId { get; set; }
    }
}
