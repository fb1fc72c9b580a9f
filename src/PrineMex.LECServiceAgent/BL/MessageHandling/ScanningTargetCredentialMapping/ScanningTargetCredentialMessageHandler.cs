/*
 * A generic base for add, update, delete and action messages that map system credentials to
 * scanning targets. Add, update and delete each open a context on the given connection and let the
 * subclass map the message to domain rows. They add, update or remove each row through Repository
 * and record one success result per row. Add and update also call UpdateTargetWithCloudId for each
 * row, and all three call InvalidateCache. An exception stops the loop and appends a single
 * failure result, so one message can produce several successes followed by one failure. Action
 * messages are never processed and always get a failure result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EntityFramework.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping
{
public abstract partial class ScanningTargetCredentialMessageHandler<T, TDto> : MessageHandler<T, TDto> where T : class where TDto : class, ICloudDto
{
    /// <summary>
    /// Subclasses cast this to their typed repository interface for queries and removals.
    /// </summary>
    protected readonly IRepositoryBase<T> Repository;
    protected readonly ISystemCredentialRepository SystemCredentialRepository;
    /// <summary>
    /// The runtime name of T, attached to every result this handler builds.
    /// </summary>
    protected string TypeName = typeof(T).Name;

    protected ScanningTargetCredentialMessageHandler(IRepositoryBase<T> repository, ISystemCredentialRepository systemCredentialRepository, IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository,
            IAssetJournalRepository assetJournalRepository, IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory) 
            : base(dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
    {
        Repository = repository ?? throw new ArgumentNullException("IRepositoryBase must be provided to ScanningTargetCredentialMessageHandler.");
        SystemCredentialRepository = systemCredentialRepository ?? throw new ArgumentNullException("ISystemCredentialRepository must be provided to ScanningTargetCredentialMessageHandler.");
    }

    protected override List<LecMessageResult> HandleAdd(TDto param, IDbConnection dbConnection)
    {
        List<LecMessageResult> results = new List<LecMessageResult>();
        try
        {
            // Declared inside the try block, so the context is disposed before any failure result
            // is built.
            using var context = DbContextFactory.Create(dbConnection, 37, IdentityPaths.AssetInfoAgentLecServiceAgentAssetInfo, IdentityRoot.Assets);
            // Add maps without pruning, so existing mappings that are absent from the message stay
            // in place.
            foreach (var objectToAdd in MapToDomainObject(param, context))
            {
                    Repository.AddAndSave(objectToAdd, context);
                    UpdateTargetWithCloudId(objectToAdd, context);
                    // The cache is invalidated once per row, not once per message.
                    InvalidateCache(context);

                    // Every row of one message reports the same id, the message's OnPremId read
                    // through GetIdValue.
                    BuildResult(OnPremToLecMessageAction.Add, param.CloudId, GetIdValue(param).ToString(), results, typeName: TypeName);
            }
        }
        catch (Exception e)
        {
            BuildResult(OnPremToLecMessageAction.Add, param.CloudId, GetIdValue(param).ToString(), results, succeeded: false, exception: e, typeName: TypeName);
        }

        return results;
    }

    protected override List<LecMessageResult> HandleUpdate(TDto param, IDbConnection dbConnection)
    {
        List<LecMessageResult> results = new List<LecMessageResult>();
        try
        {
            using var context = DbContextFactory.Create(dbConnection, 63, IdentityPaths.AssetInfoAgentLecServiceAgentAssetInfo, IdentityRoot.Assets);
            // Passing true lets the mapping step remove stale mappings before any row here is
            // updated.
            foreach (var objectToUpdate in MapToDomainObject(param, context, updateWithDeleteExistingMappings: true))
            {
                    Repository.UpdateAndSave(objectToUpdate, context);
                    UpdateTargetWithCloudId(objectToUpdate, context);
                    InvalidateCache(context);

                    BuildResult(OnPremToLecMessageAction.Update, param.CloudId, GetIdValue(param).ToString(), results, typeName: TypeName);
            }
        }
        catch (Exception e)
        {
            BuildResult(OnPremToLecMessageAction.Update, param.CloudId, GetIdValue(param).ToString(), results, succeeded: false, exception: e, typeName: TypeName);
        }

        return results;
    }

    protected override List<LecMessageResult> HandleDelete(TDto param, IDbConnection dbConnection)
    {
        List<LecMessageResult> results = new List<LecMessageResult>();
        try
        {
            using var context = DbContextFactory.Create(dbConnection, 89, IdentityPaths.AssetInfoAgentLecServiceAgentAssetInfo, IdentityRoot.Assets);
            // Delete maps without pruning and, unlike add and update, leaves the target's CloudId
            // untouched.
            foreach (var objectToDelete in MapToDomainObject(param, context))
            {
                    Repository.RemoveAndSave(objectToDelete, context);
                    InvalidateCache(context);

                    BuildResult(OnPremToLecMessageAction.Delete, param.CloudId, GetIdValue(param).ToString(), results, typeName: TypeName);
            }
        }
        catch (Exception e)
        {
            BuildResult(OnPremToLecMessageAction.Delete, param.CloudId, GetIdValue(param).ToString(), results, succeeded: false, exception: e, typeName: TypeName);
        }

        return results;
    }

    protected override List<LecMessageResult> HandleAction(TDto param, IDbConnection dbConnection, string action)
    {
        List<LecMessageResult> results = new List<LecMessageResult>();
        // No work is done for actions: a single failure result is recorded, using OnPremId
        // directly from the message.
        BuildResult(OnPremToLecMessageAction.Action, param.CloudId, param.OnPremId.ToString(), results, succeeded: false, typeName: TypeName);

        return results;
    }

    protected object GetIdValue(object param)
    {
        // Looks up a property named OnPremId on the runtime type, and returns null when the type
        // has none.
        var property = param.GetType().GetProperty("OnPremId");
        return property?.GetValue(param, null);
    }

    /// <summary>
    /// Called after each added or updated row so the subclass can bring its target in line with the
    /// stored mapping.
    /// </summary>
    protected abstract void UpdateTargetWithCloudId(T param, IDbContext context);
}
}
