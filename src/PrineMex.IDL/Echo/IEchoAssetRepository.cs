/*
 * Declares data access for EchoAsset records. Each record is identified by a Guid but can also be
 * found by an integer asset id, and records can be listed per relay key, with GetUpdatedAssets
 * also taking a lastSynced time.
 */
using System;
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Echo
{
		public interface IEchoAssetRepository : IRepositoryBase<EchoAsset>, ILsGenericRepository<EchoAsset>
		{
				bool IsAssetEnabled(Guid echoAssetId, IDbContext context);
				EchoAsset FindByAssetId(int assetId, IDbContext context);
				/// <summary>
				/// Each of these update methods takes the entity plus a single new value for one
				/// field: the status, the group Guid or the asset id.
				/// </summary>
				void UpdateAssetStatus(EchoAsset asset, EchoAssetStatus status, IDbContext context);
				void UpdateAssetGroupId(EchoAsset asset, Guid groupId, IDbContext context);
				void UpdateAssetId(EchoAsset asset, int assetId, IDbContext context);
				EchoAsset GetEchoAssetWithGroup(Guid groupId, IDbContext context);
				List<EchoAsset> GetUpdatedAssets(Guid relayKey, DateTime lastSynced, IDbContext context);
				void RemoveById(Guid echoAssetId, IDbContext context);
				List<EchoAsset> GetCompanyAssets(Guid relayKey, IDbContext context);
		}
}
