/*
 * Creates, reads and removes asset custom records, and sets their state, through a caller's
 * context. CreateAssetCustomList is the one member without a context: it builds a list from a
 * manufacturer and a model. GetAssetCustomByAssetId looks a record up by asset id.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using System;
using System.Collections.Generic;

namespace PrineMex.IBL
{
    public interface IAssetCustomManager
    {
        AssetCustom CreateAssetCustom(AssetCustom assetCustom, IDbContext context);
        void SetAssetCustomState(Int32 assetId, AssetCustomStateEnum state, IDbContext context);
        /// <summary>
        /// This overload applies one state to a whole list of asset ids in a single call.
        /// </summary>
        void SetAssetCustomState(List<Int32> AssetIds, AssetCustomStateEnum state, IDbContext context);
        AssetCustom GetAssetCustomByAssetId(Int32 assetId, IDbContext context);

        void RemoveAndSave(AssetCustom assetCustom, IDbContext context);
        List<AssetCustom> CreateAssetCustomList(string manufacturer, string model);
    }
}
