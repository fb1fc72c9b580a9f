using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Utilities;
using PrineMex.Utilities.Credentials;
using EntityFramework.Toolkit;

namespace PrineMex.LECServiceAgent.BL.MessageHandling;

/// <summary>
/// Credential message handler.
/// </summary>
public partial class ScanningCredentialMessageHandler : MessageHandler<SystemCredential, SystemCredentialDto>
{
    private readonly ISystemCredentialRepository systemCredentialRepositoryManager;
    private readonly ICredentialEncryptionManager credentialEncryptionManager;
    
    /// <summary>
    /// Type Name.
    /// </summary>
    protected readonly string TypeName = typeof(ScanningCredentialMessageHandler).Name;
    
    /// <summary>
    /// Initializes a new instance of the <see cref="ScanningCredentialMessageHandler"/> class.
    /// </summary>
    /// <param name="systemCredentialRepository"><see cref="ISystemCredentialRepository"/> implementation to be used for DB interaction.</param>
    /// <param name="dbContextFactory"><see cref="IDbContextFactory"/></param>
    /// <param name="systemUpdateRepository"><see cref="ISystemUpdateRepository"/></param>
    /// <param name="assetJournalRepository"><see cref="IAssetJournalRepository"/></param>
    /// <param name="dateTimeService"><see cref="IDateTimeService"/></param>
    /// <param name="credentialEncryptionManager"><see cref="ICredentialEncryptionManager"/></param>
    /// <param name="cloudConfigurationRepository"><see cref="ICloudConfigurationRepository"/></param>
    /// <param name="jobExecutorFactory"><see cref="IRoundTripJobExecutorFactory"/></param>
    public ScanningCredentialMessageHandler(ISystemCredentialRepository systemCredentialRepository, IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IAssetJournalRepository assetJournalRepository, IDateTimeService dateTimeService, ICredentialEncryptionManager credentialEncryptionManager, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory) 
        : base(dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
    {
        this.systemCredentialRepositoryManager = systemCredentialRepository ?? throw new ArgumentNullException(nameof(systemCredentialRepository));
        this.credentialEncryptionManager = credentialEncryptionManager ?? throw new ArgumentNullException(nameof(credentialEncryptionManager));
    }

    /// <summary>
    /// Handles credential add message.
    /// </summary>
    /// <param name="credentialDto">Credential dto.</param>
    /// <param name="dbConnection">Db connection that is already open.</param>
    /// <returns>Result which tells us whether our handling was successful or not.</returns>
    protected override List<LecMessageResult> HandleAdd(SystemCredentialDto credentialDto, IDbConnection dbConnection)
    {
        // Mapping runs outside the try block, so a failure here propagates to the caller instead
        // of being reported as a failed result.
        var credential = MapToDomainObject(credentialDto);

        var result = new List<LecMessageResult>();

        try
        {
            using (var context = DbContextFactory.Create(dbConnection, 41, TypeName, LoggingConstants.CloudToOnPremMessageHandlerName))
            {
                credential = EncodeSecrets(credential);

                systemCredentialRepositoryManager.AddAndSave(credential, context);
                // The cache is refreshed only after the save succeeded. If the save throws, no
                // invalidation happens and a failure is reported.
                InvalidateCache(context);

                SetLecMessageResult(OnPremToLecMessageAction.AddCredential, credential.CloudId, credential.Id.ToString(), result, TypeName, true);
            }
        }
        catch (Exception e)
        {
            // The failure result reports the same action and ids as a success would, with the
            // exception attached.
            SetLecMessageResult(OnPremToLecMessageAction.AddCredential, credential.CloudId, credential.Id.ToString(), result, TypeName, false, e);
        }

        return result;
    }
    
    /// <summary>
    /// Handles credential update message.
    /// </summary>
    /// <param name="credentialDto">Credential dto.</param>
    /// <param name="dbConnection">Db connection that is already open.</param>
    /// <returns>Result which tells us whether our handling was successful or not.</returns>
    protected override List<LecMessageResult> HandleUpdate(SystemCredentialDto credentialDto, IDbConnection dbConnection)
    {
        var credential = MapToDomainObject(credentialDto);

        var result = new List<LecMessageResult>();

        try
        {
            using (var context = DbContextFactory.Create(dbConnection, 65, TypeName, LoggingConstants.CloudToOnPremMessageHandlerName))
            {
                // Secrets are encoded before the lookup so that only fields sent in this message
                // get encoded.
                credential = EncodeSecrets(credential);

                // Without an on-prem id, the existing credential is looked up by its cloud id.
                var existingCredential = credential.Id == 0 
                    ? systemCredentialRepositoryManager.FindByAsNoTracking(c => c.CloudId == credential.CloudId, context).FirstOrDefault()
                    : systemCredentialRepositoryManager.FindByAsNoTracking(c => c.Id == credential.Id, context).FirstOrDefault();

                // When the cloud id matches nothing, Id stays 0 and the update goes ahead with
                // that id.
                if (credential.Id == 0)
                {
                    credential.Id = existingCredential?.Id ?? default(int);
                }

                // This must run after EncodeSecrets, because the copied stored secrets are already
                // encoded and would otherwise be encoded a second time.
                EnsureSecretsNotOverwritten(credential, existingCredential);

                systemCredentialRepositoryManager.UpdateAndSave(credential, context);
                InvalidateCache(context);

                SetLecMessageResult(OnPremToLecMessageAction.UpdateCredential, credential.CloudId, credential.Id.ToString(), result, TypeName, true);
            }
        }
        catch (Exception e)
        {
            SetLecMessageResult(OnPremToLecMessageAction.UpdateCredential, credential.CloudId, credential.Id.ToString(), result, TypeName, false, e);
        }

        return result;
    }
    
    /// <summary>
    /// Handles credential delete message.
    /// </summary>
    /// <param name="credentialDto">Credential dto.</param>
    /// <param name="dbConnection">Db connection that is already open.</param>
    /// <returns>Result which tells us whether our handling was successful or not.</returns>
    protected override List<LecMessageResult> HandleDelete(SystemCredentialDto credentialDto, IDbConnection dbConnection)
    {
        var credential = MapToDomainObject(credentialDto);

        var result = new List<LecMessageResult>();

        try
        {
            using (var context = DbContextFactory.Create(dbConnection, 101, TypeName, LoggingConstants.CloudToOnPremMessageHandlerName))
            {
                // In case we passed in the on-prem id, we can just remove it right away.
                if (credential.Id != 0)
                {
                    // Deleting by on-prem id goes through RemoveBy. The cloud-id path below loads
                    // the entity first and uses RemoveAndSave.
                    systemCredentialRepositoryManager.RemoveBy(c => c.Id == credential.Id, context);
                }
                else
                {
                    // In case we passed in the cloud id, we will need to search for the existing credential, then remove it.
                    var existingCredential = systemCredentialRepositoryManager.FirstOrDefault(c => c.CloudId == credential.CloudId, context);
                    // If no credential has this cloud id, null is passed on, and any exception it
                    // raises becomes a failed result.
                    systemCredentialRepositoryManager.RemoveAndSave(existingCredential, context);
                }

                InvalidateCache(context);

                // When the delete went by cloud id, the reported id is 0, because credential.Id is
                // never filled in on that path.
                SetLecMessageResult(OnPremToLecMessageAction.RemoveCredential, credential.CloudId, credential.Id.ToString(), result, TypeName, true);
            }
        }
        catch (Exception e)
        {
            SetLecMessageResult(OnPremToLecMessageAction.RemoveCredential, credential.CloudId, credential.Id.ToString(), result, TypeName, false, e);
        }

        return result;
    }

    /// <summary>
    /// Handles a credential action.
    /// </summary>
    /// <param name="credentialDto">Credential dto.</param>
    /// <param name="dbConnection">Db connection that is already open.</param>
    /// <param name="action">Credential action.</param>
    /// <returns>Result which tells us whether our handling was successful or not.</returns>
    protected override List<LecMessageResult> HandleAction(SystemCredentialDto credentialDto, IDbConnection dbConnection, string action)
    {
        var result = new List<LecMessageResult>();
        // Custom actions are not supported for credentials. The handler always reports a failed
        // CustomAction and changes nothing.
        SetLecMessageResult(OnPremToLecMessageAction.CustomAction, credentialDto.CloudId, credentialDto.CredId.ToString(), result, TypeName, false);

        return result;
    }

    /// <summary>
    /// Invalidates the credentials cache.
    /// </summary>
    /// <param name="context">Db context that is already open.</param>
    protected override void InvalidateCache(IDbContext context)
    {
        // Marks the credentials cache items as updated so that readers reload the changed
        // credentials.
        SystemUpdateRepository.UpdateCacheItems(context, PrineMex.Domain.Enums.SystemUpdate.Credentials);
    }

    /// <summary>
    /// CredId becomes the on-prem Id. A value of 0 means the message carries only a cloud id, and
    /// the update and delete paths then look the credential up by CloudId.
    /// </summary>
    protected override SystemCredential MapToDomainObject(SystemCredentialDto dtoObject)
    {
        return new SystemCredential()
        {
            CloudId = dtoObject.CloudId,
            Id = dtoObject.CredId,
            Name = dtoObject.CredName,
            Username = dtoObject.Username,
            Password = dtoObject.Password,
            Credtype = dtoObject.Credtype,
            Blank = dtoObject.Blank,
            Flags = dtoObject.Flags,
            Password2 = dtoObject.Password2,
            IsGlobalKey = dtoObject.GlobalKey,
            SshKey = dtoObject.SshKey,
            KeyHash = dtoObject.KeyHash,
            AzureApplicationId = dtoObject.AzureApplicationId,
            IntuneApplicationId = dtoObject.IntuneApplicationId,
            JsonKey = dtoObject.JsonKey,
            ApiURL = dtoObject.ApiUrl,
            ApiKey = dtoObject.ApiKey,
            SccmServer = dtoObject.SccmServer,
            Context = dtoObject.Context,
        };
    }

    /// <summary>
    /// Encodes every non-blank secret field in place and stamps the credential with the current
    /// encryption hash. Null or whitespace-only values are left unchanged. Throws on a null
    /// credential.
    /// </summary>
    private SystemCredential EncodeSecrets(SystemCredential credential)
    {
        if (credential == null)
        {
            throw new ArgumentNullException(nameof(credential));
        }

        // Credentials of type 14 never carry a password.
        if (credential.Credtype == 14)
        {
            // With the password emptied here, the branch below also marks the credential blank.
            credential.Password = string.Empty;
        }

        // A whitespace-only password is neither encoded nor marked blank. Only an exact empty
        // string sets Blank.
        if (!string.IsNullOrWhiteSpace(credential.Password))
        {
            credential.Password = credentialEncryptionManager.CredentialEncryption.EncodePassword(credential.Password);
        }
        else if (credential.Password == string.Empty)
        {
            credential.Blank = true;
        }

        if (!string.IsNullOrWhiteSpace(credential.Password2))
        {
            credential.Password2 = credentialEncryptionManager.CredentialEncryption.EncodePassword(credential.Password2);
        }

        if (!string.IsNullOrWhiteSpace(credential.ApiKey))
        {
            credential.ApiKey = credentialEncryptionManager.CredentialEncryption.EncodePassword(credential.ApiKey);
        }

        if (!string.IsNullOrWhiteSpace(credential.JsonKey))
        {
            credential.JsonKey = credentialEncryptionManager.CredentialEncryption.EncodePassword(credential.JsonKey);
        }

        if (!string.IsNullOrWhiteSpace(credential.SshKey))
        {
            credential.SshKey = credentialEncryptionManager.CredentialEncryption.EncodePassword(credential.SshKey);
        }

        // The hash is always overwritten, even when no field was encoded, so the stored record
        // names the key in use at this save.
        credential.KeyHash = credentialEncryptionManager.CredentialEncryptionHash;

        return credential;
    }
    
    /// <summary>
    /// Fills secrets that the update message left as null with the values already stored, so a
    /// partial update never wipes them. A null field means "not sent", not "clear it". Does nothing
    /// when no stored credential was found.
    /// </summary>
    private static void EnsureSecretsNotOverwritten(SystemCredential credential, SystemCredential existingCredential)
    {
        if (existingCredential == null)
        {
            return;
        }

        // The password is kept only if the update did not mark it blank. An explicit empty
        // password sets Blank in EncodeSecrets, so sending "" clears the password and leaving it
        // null keeps the stored one.
        if (credential.Password == null && !credential.Blank)
        {
            credential.Password = existingCredential.Password;
        }

        // Stored values are copied only when non-empty. A null incoming field over an empty stored
        // one stays null.
        if (credential.Password2 == null && !string.IsNullOrEmpty(existingCredential.Password2))
        {
            credential.Password2 = existingCredential.Password2;
        }

        if (credential.ApiKey == null && !string.IsNullOrEmpty(existingCredential.ApiKey))
        {
            credential.ApiKey = existingCredential.ApiKey;
        }

        if (credential.JsonKey == null && !string.IsNullOrEmpty(existingCredential.JsonKey))
        {
            credential.JsonKey = existingCredential.JsonKey;
        }

        if (credential.SshKey == null && !string.IsNullOrEmpty(existingCredential.SshKey))
        {
            credential.SshKey = existingCredential.SshKey;
        }
    }
}
