/*
 * Applies a mass edit to stored assets. Requested field names are checked against the public
 * instance properties of Asset and AssetCustom. Assets are then loaded in batches by local id or
 * cloud id, each value is written by reflection, and each asset is saved. Add, delete and action
 * messages are not processed and return a single result flagged false. An update returns one
 * result per loaded asset, marking success or carrying the caught exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using EntityFramework.Toolkit;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Logging;
using Enums = PrineMex.Domain.Lec.Enums;

namespace PrineMex.LECServiceAgent.BL.MessageHandling;

public partial class AssetMassEditMessageHandler : MessageHandler<AssetMassEditDto, AssetMassEditDto>
{
    private readonly IAssetRepository assetRepository;
    protected readonly string TypeName = typeof(AssetMassEditMessageHandler).Name;

    public AssetMassEditMessageHandler(IAssetRepository assetRepository, IDbContextFactory dbContextFactory,
        ISystemUpdateRepository systemUpdateRepository, IAssetJournalRepository assetJournalRepository,
        IDateTimeService dateTimeService,
        ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory)
        : base(dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService,
            cloudConfigurationRepository, jobExecutorFactory)
    {
        this.assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
    }


    /// <summary>
    /// Built once per type with a case-insensitive comparer, so "serialnumber" and "SerialNumber"
    /// find the same property. ToDictionary throws at type load if two properties differ only in
    /// case.
    /// </summary>
    private static readonly Dictionary<string, PropertyInfo> assetProperties = typeof(PrineMex.Domain.Asset).GetProperties(BindingFlags.Public | BindingFlags.Instance).ToDictionary(p => p.Name, p => p, StringComparer.InvariantCultureIgnoreCase);
    private static readonly Dictionary<string, PropertyInfo> assetCustomProperties = typeof(PrineMex.Domain.AssetCustom).GetProperties(BindingFlags.Public | BindingFlags.Instance).ToDictionary(p => p.Name, p => p, StringComparer.InvariantCultureIgnoreCase);

    /// <summary>
    /// Adding is not supported: the result holds one DataCompare entry with empty ids and a false
    /// flag.
    /// </summary>
    protected override List<LecMessageResult> HandleAdd(AssetMassEditDto assetMassEditDto, IDbConnection dbConnection)
    {
        var result = new List<LecMessageResult>();
        AddProcessingMessage(Enums.OnPremToLecMessageAction.DataCompare, string.Empty, string.Empty, result, TypeName, false);
        return result;
    }


    /// <summary>
    /// Throws unless the DTO, its asset list and its set fields are all present; these failures are
    /// not turned into result entries.
    /// </summary>
    protected override List<LecMessageResult> HandleUpdate(AssetMassEditDto param, IDbConnection dbConnection)
    {
        if (param == null)
            throw new Exception("No AssetMassEditDto to handle");
        if (param.AssetList.IsNullOrEmpty())
            throw new Exception("No Assets to be updated");
        if (param.SetFields.IsNullOrEmpty())
            throw new Exception("No fields to be set in assets");
        
        var subresult = new List<LecMessageResult>();
        
        var setv = new Dictionary<string, object>();
        if (param.SetFields != null)
        {
            foreach (var item in param.SetFields)
            {
                // A name matching neither type is logged and dropped. If "Foo" and "Bogus" are
                // sent and only Foo exists, only Foo is applied; if none match, the check below
                // throws.
                if (assetProperties.ContainsKey(item.Key) || assetCustomProperties.ContainsKey(item.Key))
                {
                    setv.Add(item.Key, item.Value);
                }
                else
                {
                    Logging.LogSection(LogSection.LecErrorRepository, LogLevel.Error, "Invalid column name to be used for asset mass editing: " + item.Key);
                }
            }
        }
        
        if(setv.IsNullOrEmpty())
            throw new Exception("No valid fields to be set");
        
        // Each batch from Slice(200) gets its own context, disposed at the end of that iteration,
        // so saves for one batch share one context.
        foreach (var assets in param.AssetList.Slice(200))
        {
            using var db = DbContextFactory.Create(dbConnection, DbContextIds.LecMessagingContext,
                GetType().Name, nameof(HandleUpdate));
            
            var assetList = new List<PrineMex.Domain.Asset>();
            var byId = new List<AssetInfo>();
            var byCloud = new List<AssetInfo>();
            foreach (var asset in assets)
            {
                // An AssetId of 0 means the entry has no local id and is looked up by its cloud id
                // instead.
                if (asset.AssetId == 0)
                {
                    byCloud.Add(asset);
                } else
                {
                    byId.Add(asset);
                }
            }
            
            assetList.AddRange(assetRepository.GetAssetByIds(byId.Select(a => a.AssetId).ToList(), db, true).ToList());
            assetList.AddRange(assetRepository.GetAssetByCloudIds(byCloud.Select(a => a.CloudId).ToList(), db, true).ToList());

            foreach (var asset in assetList)
            {
                // The cloud id for the result message is taken from the input entry whose AssetId
                // equals the loaded asset's id.
                var cloudId = assets.FirstOrDefault(a => a.AssetId == asset.Id).CloudId;
                // Each asset is handled on its own, so a bad value or failed save on one asset is
                // recorded and the rest of the batch still proceeds.
                try
                {
                    foreach (var setf in setv)
                    {
                        // PropertyInfo.SetValue throws when the value cannot be assigned to the
                        // property type, for example a string sent for an int column; the catch
                        // below records that.
                        SetColumnByName(asset, setf.Key, setf.Value);
                    }
                    assetRepository.UpdateAndSave(asset, db);
                    AddProcessingMessage(Enums.OnPremToLecMessageAction.DataUpdate, cloudId, asset.Id.ToString(), subresult, TypeName, true);
                }
                catch (Exception e)
                {
                    AddProcessingMessage(Enums.OnPremToLecMessageAction.DataUpdate, cloudId, asset.Id.ToString(), subresult, TypeName,false, e);
                }
            }
        }

        return subresult;
    }
    

    /// <summary>
    /// Deleting is not supported: one DataDelete entry with a false flag is returned.
    /// </summary>
    protected override List<LecMessageResult> HandleDelete(AssetMassEditDto assetMassEditDto, IDbConnection dbConnection)
    {
        var result = new List<LecMessageResult>();
        AddProcessingMessage(Enums.OnPremToLecMessageAction.DataDelete, string.Empty, string.Empty, result, TypeName, false);
        return result;
    }

    /// <summary>
    /// The action string is ignored; one DataPatch entry with a false flag is returned.
    /// </summary>
    protected override List<LecMessageResult> HandleAction(AssetMassEditDto param, IDbConnection dbConnection, string action)
    {
        var result = new List<LecMessageResult>();
        AddProcessingMessage(Enums.OnPremToLecMessageAction.DataPatch, string.Empty, string.Empty, result, TypeName, false);
        return result;
    }

    protected override void InvalidateCache(IDbContext context)
    {
    }


    /// <summary>
    /// Asset properties are tried first, so a name declared on both types sets the Asset one.
    /// Custom values go to the first AssetCustom entry. A name found in neither map changes
    /// nothing.
    /// </summary>
    private static void SetColumnByName(PrineMex.Domain.Asset asset, string columnName, object value)
    {
        if(assetProperties.TryGetValue(columnName, out var pAsset))
        {
            pAsset.SetValue(asset, value);
            return;
        }

        if (assetCustomProperties.TryGetValue(columnName, out var pAssetCustom))
        {
            pAssetCustom.SetValue(asset.AssetCustom[0], value);
            return;
        }
    }
}
