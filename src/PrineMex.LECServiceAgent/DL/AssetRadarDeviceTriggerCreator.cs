/*
 * Generates the update trigger for the AssetRadarDeviceE table, ignoring five tracking columns,
 * and then rewrites the AssetRID reference in the generated SQL.
 */
#region Package dependencies

using System.Collections.Generic;
using PrineMex.Domain.Lec;

#endregion

namespace PrineMex.LECServiceAgent.DL
{
    public class AssetRadarDeviceTriggerCreator : IgnoreFieldsTriggerCreator
    {
        // ReSharper disable once ConvertConstructorToMemberInitializers
        public AssetRadarDeviceTriggerCreator() : base("AssetRadarDeviceE",
            new List<string> {"DeviceLastTimeSeen", "LastUpdated", "AssetRID", "AssetState", "DeviceOS"})
        {
        }

        /// <inheritdoc />
        protected override string CreateFirstPartForUpdate(TableSchema t, string encryption, bool canUseTriggerTables)
        {
            var result = base.CreateFirstPartForUpdate(t, encryption, canUseTriggerTables);
            if(canUseTriggerTables is false)
                return result;
            // With trigger tables, AssetRID is taken from [Asset_] instead of [i]; this is a plain
            // text match, so nothing changes if the base output lacks that exact fragment.
            result = result.Replace("[i].[AssetRID],", "[Asset_].[AssetRID],");
            return result;
        }
    }
}
