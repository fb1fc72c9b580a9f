using System;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.Utilities.Logging;

namespace PrineMex
{
    public abstract partial class ADObject
    {
        private sealed class ComputerObject : ADObject
        {
            public ComputerObject(DirectoryEntry objDe, string domain, string assetId)
                : base(objDe, domain)
            {
                // Domain\cn\site is the unique name used to find the asset when no asset id is
                // passed in. A computer whose asset is not found fails IsValid and is never
                // written.
                var logUniqueName =
                    $"{domain}\\{mDict["cn"]}\\{ServiceStarter.ScanConfig.SiteId}";
                if (!string.IsNullOrWhiteSpace(assetId))
                {
                    mDict["assetId"] = assetId;
                }
                else
                {
                    var res = ServiceStarter.ScanConfig.SqlRepository.GetAssetIdForAssetUnique(DB.Instance, logUniqueName);
                    if (res > 0) mDict["assetId"] = res;
                }

                var dn = GetPrimaryGroup(objDe);
                if (!string.IsNullOrWhiteSpace(dn))
                    mMemberOfList.Add(dn);
                set_mAdEntryManagerAdspath(objDe.Properties.Contains("managedBy")
                    ? objDe.Properties["managedBy"].Value.ToString()
                    : string.Empty);


                LoadBitLockerRecoveryKeys(objDe,
                    mDict.ContainsKey("assetId") ? mDict["assetId"].ToString() : null, logUniqueName);

                if (objDe.Properties["userAccountControl"]?.Count > 0)
                {
                    int userAccountControl = Convert.ToInt32(objDe.Properties["userAccountControl"][0]);
                    // Bit 2 of userAccountControl is the account-disabled flag.
                    mDict.Add("enabled", ((userAccountControl & 2) == 0));
                }
            }

            private static readonly List<AdField> _subtypeDict = new List<AdField>
            {
                new AdField("comment", "Comment", 500),
                new AdField("company", "Company", 500),
                new AdField("description", "Description", 500),
                new AdField("location", "Location", 500),
                new AdField("OU", "OU", 500),
                new AdField("assetId", "assetId"),
                new AdField("enabled", "IsEnabled")
            };

            /// <summary>
            /// Recovery objects are children of the computer entry. Keys longer than 256 characters
            /// are skipped. Any search error is logged and leaves only the keys already collected.
            /// </summary>
            private void LoadBitLockerRecoveryKeys(DirectoryEntry objDe, string assetId, string logUniqueName)
            {
                var logUniqueNameOrAssetId = string.IsNullOrEmpty(assetId)
                    ? $"AssetUnique: {logUniqueName} "
                    : $"AssetId: {assetId} ";

                
                
                Logging.LogSection(LogSection.BitLocker, LogLevel.Debug,
                    $"{logUniqueNameOrAssetId} Fetching BitLocker recovery keys.");

                try
                {
                    using (var search = new DirectorySearcher
                    {
                        SearchRoot = objDe,
                        Filter = "(&(objectClass=msFVE-RecoveryInformation))"
                    })
                    using (var adEntries = search.FindAll())
                    {
                        for (var i = 0; i < adEntries.Count; i++)
                        {
                            if (adEntries[i].Properties.Contains("msfve-recoverypassword"))
                            {
                                var recoveryKey = adEntries[i].Properties["msfve-recoverypassword"][0].ToString();
                                if (recoveryKey.Length > 256)
                                {
                                    Logging.LogSection(LogSection.BitLocker, LogLevel.Debug,
                                        $"{logUniqueNameOrAssetId} BitLocker recovery key too long (max 256 characters).");
                                    continue;
                                }

                                mBitLockerRecoveryKeys.Add(new BitLockerRecoveryKey
                                {
                                    RecoveryKey = recoveryKey
                                });
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.LogSection(LogSection.BitLocker, LogLevel.Debug, ex,
                        $"{logUniqueNameOrAssetId} Error fetching BitLocker recovery keys.");
                }

                Logging.LogSection(LogSection.BitLocker, LogLevel.Debug,
                    $"{logUniqueNameOrAssetId} {mBitLockerRecoveryKeys.Count} BitLocker recovery keys found.");
            }

            protected override void WriteSubtype(IDbConnection sqlConnection)
            {
                // Links the asset to the object id before the subtype row is written.
                if (mDict.ContainsKey("assetId"))
                    ServiceStarter.ScanConfig.SqlRepository.SetAdObjectForAdComputer(DB.Instance, sqlConnection, objectId,
                        int.Parse(mDict["assetId"].ToString()));
                base.WriteSubtype(sqlConnection);
            }

            #region write to db

            protected override string SubtypeTableName => "tblADComputers";

            protected override List<AdField> SubtypeDict => _subtypeDict;

            protected override bool IsValid()
            {
                return mDict.ContainsKey("assetId") && mDict["assetId"] != null &&
                       !string.IsNullOrWhiteSpace(mDict["assetId"].ToString());
            }

            #endregion

            public override string ToString()
            {
                return "ADComputer: " + sAMAccountName;
            }
        }
    }
}
