/*
 * Applies add, update and delete messages for asset relations to the database and turns each one
 * into a list of LecMessageResult entries. Each handler opens its own IDbContext over the supplied
 * connection, writes through the asset relation repository, and records one result through
 * AddMessageToResult. That result is flagged true on success, or false with the caught exception.
 * Add builds a new entity from the DTO, while update and delete first load the existing row by the
 * DTO's RelationId and fail if it is absent. Add and update stamp Lastchanged from DateTimeService
 * before saving; delete does not.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PrineMex.Domain;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using EntityFramework.Toolkit;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
  public partial class AssetRelationMessageHandler : MessageHandler<AssetRelation, AssetRelationDto>
  {
    /// <summary>
    /// Repository used for every read and write of AssetRelation rows in this handler; the
    /// remaining services go to the base class.
    /// </summary>
    private readonly IAssetRelationRepository _assetRelationRepository;
    /// <summary>
    /// Holds the simple class name, "AssetRelationMessageHandler", taken by reflection.
    /// </summary>
    protected readonly string TypeName = typeof (AssetRelationMessageHandler).Name;

    public AssetRelationMessageHandler(
      IAssetRelationRepository repository,
      IDbContextFactory dbContextFactory,
      ISystemUpdateRepository systemUpdateRepository,
      IAssetJournalRepository assetJournalRepository,
      IDateTimeService dateTimeService,
      ICloudConfigurationRepository cloudConfigurationRepository,
      IRoundTripJobExecutorFactory jobExecutorFactory)
      : base(dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
    {
      // A null repository is rejected at construction, so the handlers never receive one.
      this._assetRelationRepository = repository ?? throw new ArgumentNullException(nameof (repository));
    }

    /// <summary>
    /// Inserts a new relation built from the DTO and returns a single result entry for it.
    /// </summary>
    protected override List<LecMessageResult> HandleAdd(
      AssetRelationDto param,
      IDbConnection dbConnection)
    {
      // Mapping runs outside the try block, so an exception here reaches the caller instead of
      // becoming a failure result.
      AssetRelation domainObject = this.MapToDomainObject(param);
      List<LecMessageResult> messageResult = new List<LecMessageResult>();
      try
      {
        using (IDbContext dbContext = this.DbContextFactory.Create(dbConnection))
        {
          // Lastchanged is assigned before AddAndSave, so the value is part of the inserted row.
          DateTime databaseDateTime = this.DateTimeService.GetDatabaseDateTime();
          domainObject.Lastchanged = databaseDateTime;
          this._assetRelationRepository.AddAndSave(domainObject, dbContext);
          // The reported id is read from the entity after AddAndSave, so it reflects whatever the
          // save left in Id.
          this.AddMessageToResult(OnPremToLecMessageAction.Add, param.CloudId, domainObject.Id.ToString(), messageResult, nameof (AssetRelationMessageHandler), true);
        }
      }
      catch (Exception ex)
      {
        // The failure entry reads the same Id property; because the save may not have completed,
        // that value need not identify a stored row.
        this.AddMessageToResult(OnPremToLecMessageAction.Add, param.CloudId, domainObject.Id.ToString(), messageResult, nameof (AssetRelationMessageHandler), false, failReason: ex);
      }
      return messageResult;
    }

    /// <summary>
    /// Overwrites an existing relation with the DTO's values and returns one result entry.
    /// </summary>
    protected override List<LecMessageResult> HandleUpdate(
      AssetRelationDto param,
      IDbConnection dbConnection)
    {
      // A missing RelationId throws before the try block, so the caller gets this exception rather
      // than a failure result, whereas a missing row is caught below.
      if (!param.RelationId.HasValue)
        throw new Exception("OnPremId of the related entity is not given");
      List<LecMessageResult> messageResult = new List<LecMessageResult>();
      try
      {
        using (IDbContext dbContext = this.DbContextFactory.Create(dbConnection))
        {
          // The row is located by RelationId, which is also used in the not-found and failure
          // messages.
          AssetRelation assetRelation1 = this._assetRelationRepository.FirstOrDefault((System.Linq.Expressions.Expression<Func<AssetRelation, bool>>) (t => t.Id == param.RelationId.Value), dbContext);
          if (assetRelation1 == null)
            throw new Exception(string.Format("Could not find asset relation by RelationId {0}", (object) param.RelationId.Value));
          AssetRelation assetRelation2 = this.MapToUpdatedDomainObject(param, assetRelation1);
          assetRelation2.Lastchanged = this.DateTimeService.GetDatabaseDateTime();
          this._assetRelationRepository.UpdateAndSave(assetRelation2, dbContext);
          this.AddMessageToResult(OnPremToLecMessageAction.Update, param.CloudId, assetRelation2.Id.ToString(), messageResult, nameof (AssetRelationMessageHandler), true);
        }
      }
      catch (Exception ex)
      {
        // RelationId is reported here because the row may never have been loaded; for RelationId
        // 42 the id string is "42".
        this.AddMessageToResult(OnPremToLecMessageAction.Update, param.CloudId, param.RelationId.ToString(), messageResult, nameof (AssetRelationMessageHandler), false, failReason: ex);
      }
      return messageResult;
    }

    /// <summary>
    /// Removes the relation named by RelationId and returns one result entry; Lastchanged is not
    /// touched.
    /// </summary>
    protected override List<LecMessageResult> HandleDelete(
      AssetRelationDto param,
      IDbConnection dbConnection)
    {
      // As in HandleUpdate, this check sits outside the try block and propagates to the caller.
      if (!param.RelationId.HasValue)
        throw new Exception("OnPremId of the related entity is not given");
      List<LecMessageResult> messageResult = new List<LecMessageResult>();
      try
      {
        using (IDbContext dbContext = this.DbContextFactory.Create(dbConnection))
        {
          // Same lookup as update: RelationId selects the row to remove.
          AssetRelation assetRelation = this._assetRelationRepository.FirstOrDefault((System.Linq.Expressions.Expression<Func<AssetRelation, bool>>) (t => t.Id == param.RelationId.Value), dbContext);
          if (assetRelation == null)
            throw new Exception(string.Format("Could not find asset relation by RelationId {0}", (object) param.RelationId.Value));
          // Not-found cases never reach this line: the throw above lands in the catch and yields a
          // failure entry.
          this._assetRelationRepository.RemoveAndSave(assetRelation, dbContext);
          this.AddMessageToResult(OnPremToLecMessageAction.Delete, param.CloudId, assetRelation.Id.ToString(), messageResult, nameof (AssetRelationMessageHandler), true);
        }
      }
      catch (Exception ex)
      {
        this.AddMessageToResult(OnPremToLecMessageAction.Delete, param.CloudId, param.RelationId.ToString(), messageResult, nameof (AssetRelationMessageHandler), false, failReason: ex);
      }
      return messageResult;
    }

    /// <summary>
    /// Does no database work for any action string and only records one result entry.
    /// </summary>
    protected override List<LecMessageResult> HandleAction(
      AssetRelationDto param,
      IDbConnection dbConnection,
      string action)
    {
      List<LecMessageResult> messageResult = new List<LecMessageResult>();
      // Passes false in the position where the other handlers pass true on success, and reports
      // OnPremId as the id.
      this.AddMessageToResult(OnPremToLecMessageAction.Action, param.CloudId, param.OnPremId.ToString(), messageResult, nameof (AssetRelationMessageHandler), false);
      return messageResult;
    }

    protected override void InvalidateCache(IDbContext context)
    {
    }

    /// <summary>
    /// Wraps the DTO's int ids and type as nullable ints; Id and Lastchanged are left unset here,
    /// and HandleAdd assigns Lastchanged itself.
    /// </summary>
    protected override AssetRelation MapToDomainObject(AssetRelationDto dtoObject)
    {
      return new AssetRelation()
      {
        ParentAssetID = new int?(dtoObject.ParentAssetId),
        ChildAssetID = new int?(dtoObject.ChildAssetId),
        Type = new int?(dtoObject.Type),
        Comments = dtoObject.Comments,
        StartDate = dtoObject.StartDate,
        EndDate = dtoObject.EndDate,
        posX = dtoObject.PosX,
        posY = dtoObject.PosY
      };
    }

    /// <summary>
    /// Overwrites every mapped field on target, including the parent and child ids;
    /// a null target gets a fresh entity instead.
    /// </summary>
    private AssetRelation MapToUpdatedDomainObject(AssetRelationDto dtoObject, AssetRelation target)
    {
      if (target == null)
        target = new AssetRelation();
      target.ParentAssetID = new int?(dtoObject.ParentAssetId);
      target.ChildAssetID = new int?(dtoObject.ChildAssetId);
      target.Type = new int?(dtoObject.Type);
      target.Comments = dtoObject.Comments;
      target.StartDate = dtoObject.StartDate;
      target.EndDate = dtoObject.EndDate;
      target.posX = dtoObject.PosX;
      target.posY = dtoObject.PosY;
      // Returning target lets HandleUpdate save the very instance it loaded from the repository.
      return target;
    }
  }
}
