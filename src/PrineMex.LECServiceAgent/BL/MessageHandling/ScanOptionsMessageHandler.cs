/*
 * Applies inbound sync messages for AsServer records, and only the update path touches the
 * database. An update loads the stored server by name and keeps only the incoming keys that match
 * public AsServer properties. It then narrows long values to int, encodes any password and adds
 * the hash marker, and writes all properties in one repository call. The Servers cache item is
 * refreshed in the same context afterwards. Add, Delete and Action only record a result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Utilities;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Logging;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    public partial class ScanOptionsMessageHandler : MessageHandler<AsServer, AsServerDto>
    {
        private readonly IAsServerRepository _asServerRepository;
        private readonly ICredentialEncryptionManager _credentialEncryptionManager;
        protected readonly string TypeName = typeof(ScanOptionsMessageHandler).Name;

        public ScanOptionsMessageHandler(IAsServerRepository asServerRepository,
            IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository,
            IAssetJournalRepository assetJournalRepository,
            IDateTimeService dateTimeService,
            ICredentialEncryptionManager credentialEncryptionManager,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory) : base(dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            _asServerRepository = asServerRepository ?? throw new ArgumentNullException(nameof(asServerRepository));
            _credentialEncryptionManager = credentialEncryptionManager ?? throw new ArgumentNullException(nameof(credentialEncryptionManager));
        }

        /// <summary>
        /// Built once from AsServer's public instance properties; the case-insensitive comparer
        /// lets an incoming key like "servername" match a declared property regardless of casing.
        /// </summary>
        private static readonly Dictionary<string, System.Reflection.PropertyInfo> AsServerProperties = typeof(AsServer)
            .GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
            .ToDictionary(p => p.Name, p => p, StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Add, Delete and Action make no database change; each only records a result carrying the
        /// DTO's cloud id and server name.
        /// </summary>
        protected override List<LecMessageResult> HandleAdd(AsServerDto server, IDbConnection dbConnection)
        {
            var result = new List<LecMessageResult>();
            CreateResult(OnPremToLecMessageAction.Add, server.CloudId, server.ServerName, result, this.TypeName);
            return result;
        }
        protected override List<LecMessageResult> HandleUpdate(AsServerDto serverDto, IDbConnection dbConnection)
        {
            List<LecMessageResult> results = new List<LecMessageResult>();
            try
            {
                // The update and the cache invalidation share this one context, which is disposed
                // when the block ends.
                using (var context = base.DbContextFactory.Create(dbConnection, 55, Constants.ConsumerName))
                {
                    // From here on, any exception is caught below and becomes a failed result
                    // instead of reaching the caller; that includes one raised while reading the
                    // server.
                    AsServer server = _asServerRepository.GetAsServerByServerName(serverDto.ServerName, context);

                    var propertiesToUpdate = new Dictionary<string, object>();
                    // When the DTO has no property dictionary, the whole block is skipped and an
                    // empty result list is returned, not a failure.
                    if (serverDto.PropertiesToUpdate != null)
                    {
                        foreach (var item in serverDto.PropertiesToUpdate)
                        {
                            if (AsServerProperties.ContainsKey(item.Key))
                            {
                                var itemName = AsServerProperties.Keys.FirstOrDefault(i => string.Equals(i, item.Key, StringComparison.InvariantCultureIgnoreCase));
                                if (itemName != null)
                                    propertiesToUpdate.Add(itemName, item.Value);
                            }
                            else
                                Logging.LogSection(LogSection.LecAsServerMessageHandler, LogLevel.Error, $"Received a value of a property to sync (Inbound) ({Constants.ConsumerName}) which we don't know: {item.Key}");
                        }
                        // Reached only when every incoming key was unknown; the exception turns
                        // into a failed result.
                        if (propertiesToUpdate.IsNullOrEmpty())
                            throw new Exception("All received properties were invalid, impossible to update");

                        // Must run before the password handling so that narrowing applies only to
                        // the raw incoming values.
                        this.CorrectPropertyIntegers(propertiesToUpdate);

                        // The plain value is replaced by its encoded form via ToString. The
                        // companion "h" key records the manager's current hash so the stored
                        // password can be matched to its encoding.
                        if (propertiesToUpdate.ContainsKey("ScandetailshashPasswd"))
                        {
                            propertiesToUpdate["ScandetailshashPasswd"] = _credentialEncryptionManager.CredentialEncryption.EncodePassword(propertiesToUpdate["ScandetailshashPasswd"].ToString());
                            propertiesToUpdate["ScandetailshashPasswdh"] = _credentialEncryptionManager.CredentialEncryptionHash;
                        }
                        // CfgSyncId is filled only when the stored server has no cloud id and the
                        // DTO supplies one. This overrides any CfgSyncId sent in the property
                        // list.
                        if (string.IsNullOrWhiteSpace(server.CloudId) && !string.IsNullOrWhiteSpace( serverDto.CloudId))
                        {
                            propertiesToUpdate["CfgSyncId"] = serverDto.CloudId;
                        }

                        _asServerRepository.UpdateMultipleConfigProperties(server, propertiesToUpdate, context);
                        InvalidateCache(context);
                        CreateResult(OnPremToLecMessageAction.Update, server.CloudId, server.Servername, results, this.TypeName, isSuccessful: true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Built from the DTO rather than the server, because the server may never have
                // been loaded.
                CreateResult(OnPremToLecMessageAction.Update, serverDto.CloudId, serverDto.ServerName, results, this.TypeName, isSuccessful: false, ex: ex);
            }
            return results;
        }

        protected override List<LecMessageResult> HandleDelete(AsServerDto server, IDbConnection dbConnection)
        {
            List<LecMessageResult> results = new List<LecMessageResult>();
            CreateResult(OnPremToLecMessageAction.Delete, server.CloudId, server.ServerName, results, this.TypeName);
            return results;
        }
        protected override List<LecMessageResult> HandleAction(AsServerDto server, IDbConnection dbConnection, string action)
        {
            List<LecMessageResult> results = new List<LecMessageResult>();
            CreateResult(OnPremToLecMessageAction.Action, server.CloudId, server.ServerName, results, this.TypeName);
            return results;
        }

        /// <summary>
        /// Invoked after a successful write so that the Servers cache item is refreshed.
        /// </summary>
        protected override void InvalidateCache(IDbContext context)
        {
            base.SystemUpdateRepository.UpdateCacheItems(context, PrineMex.Domain.Enums.SystemUpdate.Servers);
        }

        protected override List<AsServer> MapToDomainObject(AsServerDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
        {
            throw new NotSupportedException();
        }

        protected override AsServer MapToDomainObject(AsServerDto dtoObject)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Iterates a snapshot because assigning to the dictionary while enumerating it directly
        /// would invalidate the enumerator. The bounds are inclusive: 42L becomes 42 and
        /// 2147483647L becomes an int, while 5000000000L stays a long. Values that are not long are
        /// left unchanged.
        /// </summary>
        protected void CorrectPropertyIntegers(Dictionary<string, object> dictionaryToCorrect)
        {
            foreach (var item in dictionaryToCorrect.ToArray())
            {
                if (item.Value is long)
                {
                    long value = (long)item.Value;
                    if (value >= int.MinValue && value <= int.MaxValue)
                        dictionaryToCorrect[item.Key] = (int)value;
                }
            }
        }
    }
}
