using System;
using System.Collections.Generic;
using PrineMex.ISA.Recognition;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Logging;

namespace PrineMex.SA.Recognition
{
    /// <summary>
    ///     Maps a string coming from recognition to an <see cref="AssetTypes" />.
    /// </summary>
    public class AssetTypeMapper : IAssetTypeMapper
    {
        /// <summary>
        ///     Maps device recognition types names to RMM asset types.
        /// </summary>
        public static Dictionary<string, AssetTypes> AssetTypeMappingForRecognition = new Dictionary<string, AssetTypes>(StringComparer.InvariantCultureIgnoreCase)
        {
            {"computer", AssetTypes.Computer},
            {"notebook", AssetTypes.Laptop},
            {"handheld", AssetTypes.Mobile},
            {"printer", AssetTypes.Printer},
            {"router", AssetTypes.Router},
            {"switch", AssetTypes.Switch},
            {"server", AssetTypes.Server},
            {"nas", AssetTypes.SAN},
            {"ip-cam", AssetTypes.Camera},
            {"extra", AssetTypes.Server},
            {"virtual-machine", AssetTypes.VirtualMachine}
        };

        /// <summary>
        /// Maps a string defining an asset type to a formal <see cref="AssetTypes"/> recognized by RMM.
        /// </summary>
        /// <param name="assetTypeAsString">The asset type as string, as received from Guardian recognition, or VmProbe.</param>
        /// <returns>A valid <see cref="AssetTypes"/>.</returns>
        public AssetTypes MapStringToAssetType(string assetTypeAsString)
        {
            if (!string.IsNullOrWhiteSpace(assetTypeAsString))
            {
                // if the asset type received from recognition contains Only: eg - "ComputerOnly", we strip it out because is not needed.
                assetTypeAsString = assetTypeAsString.Trim().Replace("Only", string.Empty);

                // Enum names take priority over the dictionary. Enum.TryParse also accepts numeric
                // strings, so "5" maps to whichever enum member has that value.
                if (Enum.TryParse(assetTypeAsString, true, out AssetTypes result))
                {
                    return result;
                }

                if (AssetTypeMappingForRecognition.ContainsKey(assetTypeAsString))
                {
                    return AssetTypeMappingForRecognition[assetTypeAsString];
                }

                // Unmapped names are logged as warnings. Blank input returns Unknown without any
                // log entry.
                Logging.LogSection(
                    LogSection.InformationMapperEngine,
                    LogLevel.Warning,
                    "Unable to map: " + assetTypeAsString + " to an AssetType, default is Unknown");
            }

            return AssetTypes.Unknown;
        }
    }
}
