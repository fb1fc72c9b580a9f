using System.Collections.Generic;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Interfaces.IDL;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.DL
{
    /// <summary>
    /// Creates the trigger for the relevant table.
    /// </summary>
    public class TriggerCreationFactory
    {
        /// <summary>
        /// Trigger creators that fold data towards a table using a per-asset approach. 
        /// </summary>
        private static readonly Dictionary<string, ITriggerCreator> PerAssetTriggerCreation
            = new Dictionary<string, ITriggerCreator>
            {
            };
        
        /// <summary>
        /// Trigger creators that fold data towards a table using a regular approach :
        /// Direct or indirect related to the asset table.
        /// </summary>
        private static readonly Dictionary<string, ITriggerCreator> TriggerCreation = new Dictionary<string, ITriggerCreator>
        {
        };

        /// <summary>
        /// Creates the trigger creator by looking up the requested trigger in the dictionaries above.
        /// </summary>
        /// <param name="table">Lec table to create the trigger creator for.</param>
        /// <param name="mergePerAsset">Use the Per-Asset trigger creator (If Available).</param>
        /// <returns>The created a specified <see cref="ITriggerCreator"/>.</returns>
        public static ITriggerCreator Create(TableSchema table, bool mergePerAsset)
        {
            // Without merging, the per-asset map is never consulted, so its entries cannot
            // override the regular choice.
            if (!mergePerAsset) {
                return Create(table);
            }

            // A miss in the per-asset map falls back to the regular lookup rather than failing, so
            // this overload never returns null. A null table throws when TableName is read, and a
            // null TableName makes TryGetValue throw.
            return !PerAssetTriggerCreation.TryGetValue(table.TableName, out var trigger) 
                ? Create(table) 
                : trigger;
        }

        /// <summary>
        /// Creates the trigger creator by looking up the requested trigger in the dictionaries above.
        /// </summary>
        /// <param name="table">Lec table to create the trigger creator for.</param>
        /// <returns>The created a specified <see cref="ITriggerCreator"/>.</returns>
        public static ITriggerCreator Create(TableSchema table)
        {
            // Look up the required creator. Improbable case : Return the default creator
            ITriggerCreator trigger;
            // Keys are matched exactly with the default case-sensitive string comparer, so a name
            // differing only in case misses.
            if (!TriggerCreation.TryGetValue(table.TableName, out trigger)) {
                // The fallback is a new instance on each call, while creators found in the maps
                // are shared by all callers.
                return new IgnoreLastUpdatedFieldsTriggerCreator(table.TableName);
            }

            return trigger;
        }
    }
}
