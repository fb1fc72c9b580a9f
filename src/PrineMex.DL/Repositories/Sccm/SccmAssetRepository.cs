/*
 * Loads SCCM asset records through Entity Framework. Each method wraps its query in a
 * ContextManager built from the factory and the caller's context, and disposes the manager when
 * done. FindByAssetId returns one tracked record with its site, server, adapters, software and
 * linked asset eagerly loaded. GetAssetsByServer returns untracked records without children, which
 * FillSccmAssetChildren can fill with separate untracked queries.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.IDL.Sccm;
using PrineMex.IDL.Toolkit;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace PrineMex.DL.Repositories.Sccm
{
	public class SccmAssetRepository : RepositoryBase<Domain.Sccm.SccmAsset>, ISccmAssetRepository
	{
		public SccmAssetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
		{
		}

		public Domain.Sccm.SccmAsset FindByAssetId(int id, EntityFramework.Toolkit.IDbContext context)
		{
			using (var manager = new ContextManager(DbContextFactory, context, null)) {
				// Returns null when no record has this AssetId.
				return GetDbSet(manager.Context)
					.Include(i => i.SccmSite)
					.Include(i => i.SccmSite.SccmServer)
					.Include(i => i.SccmNetworkAdapters)
					.Include(i => i.SccmSoftwares)
					.Include(i => i.Asset)
					.Include(i => i.Asset.AssetCustom)
					.Include(i => i.Asset.AssetMacAddresses)
					.Include(i => i.Asset.Operatingsystems)
					.FirstOrDefault(s => s.AssetId == id);
			}
		}

		public List<Domain.Sccm.SccmAsset> GetAssetsByServer(int sccmServerId, EntityFramework.Toolkit.IDbContext context)
		{
			using (var manager = new ContextManager(DbContextFactory, context, null)) {
				return GetDbSet(manager.Context)
					.AsNoTracking()
					.Where(s => s.SccmSite.SccmServerId == sccmServerId)
					.ToList();
			}
		}

		public void FillSccmAssetChildren(Domain.Sccm.SccmAsset sccmAsset, EntityFramework.Toolkit.IDbContext context)
		{
			using (var manager = new ContextManager(DbContextFactory, context, null)) {
				// AddRange appends to the existing lists, so calling this twice for one object
				// adds each child twice.
				sccmAsset.SccmNetworkAdapters.AddRange(manager.Context.Set<Domain.Sccm.SccmNetworkAdapter>().AsNoTracking().Where(s => s.SccmAssetId == sccmAsset.Id));
				sccmAsset.SccmSoftwares.AddRange(manager.Context.Set<Domain.Sccm.SccmSoftware>().AsNoTracking().Where(s => s.SccmAssetId == sccmAsset.Id));

				// With no AssetId, Asset is left as it was; with an AssetId that matches no row,
				// Asset becomes null.
				if (sccmAsset.AssetId.HasValue) {
					sccmAsset.Asset = manager.Context.Set<Domain.Asset>().AsNoTracking().Include(a => a.AssetCustom).Include(a => a.AssetMacAddresses).FirstOrDefault(s => s.Id == sccmAsset.AssetId.Value);
				}
			}
		}
	}
}
