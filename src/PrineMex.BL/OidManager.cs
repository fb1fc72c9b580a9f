/*
 * Collects SNMP values for one asset from the OID targets that match it and writes them back as
 * OidData. Process loads the matching targets and deletes stale minilink data and the data of
 * targets flagged DeleteOnRescan. It then sends one SNMP get per target carrying all of that
 * target's keys, and maps each returned value onto an existing or new OidData. Targets are saved
 * only if at least one get returned a result, and the return value reports that. All database work
 * goes through the caller's context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Oid;
using PrineMex.IBL;
using PrineMex.IDL.Oid;
using PrineMex.Utilities.Logging;
using SnmpSharpNet;
using PrineMex.BL.SNMP;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.BL
{
    public class OidManager : IOidManager
    {
        private readonly IOidTargetRepository _oidTargetRepository;
        private readonly IOidDataRepository _oidDataRepository;

        public OidManager(IOidTargetRepository oidTargetRepository, IOidDataRepository oidDataRepository)
        {
            _oidTargetRepository = oidTargetRepository ?? throw new ArgumentNullException(nameof(oidTargetRepository));
            _oidDataRepository = oidDataRepository ?? throw new ArgumentNullException(nameof(oidDataRepository));
        }

        /// <summary>
        /// Sends every message to the Oid log section, at Debug unless another level is given.
        /// </summary>
        private static void LogOid(string message, Exception ex = null, LogLevel logLevel = LogLevel.Debug)
        {
            Logging.LogSection(LogSection.Oid, logLevel, ex, message);
        }

        /// <summary>
        /// Returns true when no targets match, because there is nothing to query, or when any SNMP
        /// get returned results. Returns false when targets exist but every get returned null.
        /// </summary>
        public bool Process(
            int assetId,
            AssetTypes assetType,
            string manufacturer,
            string model,
            int ipRangeId,
            SnmpProvider snmpProvider,
            string ipAddress,
            bool isSqlServer,
            string scanServer,
            IDbContext dbContext)
        {
            LogOid("Oid processing starting.");
            var sqlText = isSqlServer ? "(Is SQL Server)" : "(Not SQL Server)";
            LogOid($"Received: AssetId: {assetId}, AssetType:{assetType}, Manufacturer: {manufacturer}, Model: {model}, IpAddress: {ipAddress} {sqlText} snmpVersion:{snmpProvider.Version}");
            LogOid("Getting OidTargets from database.");

            var oidTargets = _oidTargetRepository.GetOidTargets(assetId, (int)assetType, manufacturer, model, ipAddress, isSqlServer, scanServer, dbContext);

            // The check skips the per-target logging loop entirely when Debug logging is off for
            // this section.
            if (Logging.ShouldBeLogged(LogSection.Oid, LogLevel.Debug))
            {
                LogOid("Back from getting OidTargets from database.");
                foreach (var oidTarget in oidTargets)
                {
                    LogOid($"OidTargetId: {oidTarget.OidTargetId}, DeleteOnRescan: {oidTarget.DeleteOnRescan}");
                }
            }


            //get distinct minitypenames
            var miniLinkTypes = _oidDataRepository.GetOidDataByAssetId(assetId, dbContext).Where(od => od.Label.ToLower().StartsWith("minilink-")).Select(od => od.TargetId).Distinct().ToList();
            //check if targets with these minitypenames (labels) are DeleteOnRescan."
            var deletableMinilinkTypes = new List<int>();
            // miniLinkTypes holds the distinct target ids of this asset's stored data whose label
            // starts with "minilink-", ignoring case. For example, data under targets 5, 5 and 8
            // gives [5, 8]. Only the ids whose target has DeleteOnRescan set are collected here.
            foreach (var minilinkTypeId in miniLinkTypes)
            {
                if (_oidTargetRepository.GetOidTarget(minilinkTypeId, dbContext).DeleteOnRescan)
                {
                    deletableMinilinkTypes.Add(minilinkTypeId);
                }
            }



            // This deletion runs before the empty-targets check below, so stale minilink data is
            // cleared even when no targets are returned.
            LogOid("Removing previous minilink types.");
            //then remove existing oiddata with this assetid and targetid, because there's found another minilinktype by lldp
            _oidDataRepository.DeleteOidDataByAssetIdAndTargetIds(assetId, deletableMinilinkTypes, dbContext);

            // Returning here means no SNMP request is made and nothing further is saved.
            if (oidTargets == null || oidTargets.Count == 0)
            {
                return true;
            }
            //then remove existing oiddata for all the oidtargets that are marked delete on rescan.
            _oidDataRepository.DeleteOidDataByAssetIdAndTargetIds(assetId, oidTargets.Where(ot => ot.DeleteOnRescan).Select(ot => ot.OidTargetId).ToList(), dbContext);

            // success turns true as soon as any target's get returns non-null, even if other
            // targets get no answer.
            var success = false;

            LogOid("Walking trough the OidTargets.");
            foreach (var oidTarget in oidTargets)
            {
                // A new PDU and label list are made for each target, so keys and labels of
                // different targets never mix. Position n in oidLabels matches the n-th key added
                // to the PDU.
                var pdu = new FixedPdu();
                var oidLabels = new List<string>();

                LogOid($"Creating a request for OidTargetId: {oidTarget.OidTargetId}.");
                foreach (var oidKey in oidTarget.OidKeys)
                {
                    pdu.VbList.Add(oidKey.Key);
                    oidLabels.Add(oidKey.Label);
                }

                // A null result means no answer for this target. It is skipped, and its stored
                // data stays as it was, apart from the deletions above.
                var snmpResult = snmpProvider.Get(pdu, string.Empty);
                if (snmpResult != null)
                {
                    success = true;
                    // get first result that matches and overwrite data and key
                    var i = 0;
                    LogOid("Walking trough the results.");
                    foreach (var r in snmpResult)
                    {
                        LogOid($"Result: {r}");
                        // Existing data is matched on the key text. When a match is found it is
                        // updated in place; otherwise a new OidData is filled.
                        var oidData = oidTarget.OidDatas.FirstOrDefault(od => od.Key == r.Key.ToString());
                        var newOidData = new OidData();

                        if (oidData != null)
                        {
                            newOidData = oidData;
                        }

                        newOidData.AssetId = assetId;
                        newOidData.TargetId = oidTarget.OidTargetId;

                        // A missing value, or one equal to the NotAvailable message in any case,
                        // is stored as Oid_false instead of real data.
                        if (r.Value != null && !string.Equals(r.Value.ToString(), Messages.NotAvailable, StringComparison.InvariantCultureIgnoreCase))
                        {
                            newOidData.Data = SnmpMethods.GetSnmpString(r.Value);
                        }
                        else
                        {
                            newOidData.Data = Messages.Oid_false;
                        }

                        // The key is set only when it is usable. A new entry that ends up with no
                        // key is not attached to the target below.
                        if (r.Key != null && !string.Equals(r.Key.ToString(), Messages.NotAvailable, StringComparison.InvariantCultureIgnoreCase))
                        {
                            newOidData.Key = r.Key.ToString();
                        }

                        // The i-th result takes the i-th label. This relies on results coming back
                        // in the same order the keys were added to the PDU.
                        newOidData.Label = oidLabels[i];

                        if (oidData == null && !string.IsNullOrEmpty(newOidData.Key))
                        {
                            oidTarget.OidDatas.Add(newOidData);
                        }

                        i++;
                    }
                }
            }

            if (success)
            {
                // All targets are passed in one call, including those whose get returned null.
                _oidTargetRepository.AddOrUpdateAndSave(oidTargets, dbContext);
            }
            return success;
        }
    }
}
