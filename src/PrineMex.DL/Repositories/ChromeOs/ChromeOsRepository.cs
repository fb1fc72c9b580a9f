/*
 * Reads ChromeOs device records through RepositoryBase by asset ID, device ID, a list of device
 * IDs or OU path, and lists their assets. Each method wraps the factory and the caller's
 * IDbContext in a ContextManager and queries the device set from its context. Where a FetchType is
 * given, the method applies the matching eager-loading extension. It then materializes the result
 * before the using declaration disposes the manager at method exit.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.ChromeOs;
using PrineMex.Domain.Enums;
using PrineMex.IDL.ChromeOs;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.ChromeOs
{
    public sealed class ChromeOsRepository :
        RepositoryBase<Domain.ChromeOs.ChromeOs>, IChromeOsRepository
    {
        public ChromeOsRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Filters on AssetId, adds the includes and takes the first match, or null when none
        /// matches. The query has no OrderBy, so if several rows share the ID, which one comes back
        /// is not fixed.
        /// </summary>
        public Domain.ChromeOs.ChromeOs GetChromeOsByAssetId(
            int id,
            FetchType fetchType,
            EntityFramework.Toolkit.IDbContext context
        )
        {
            // The manager is disposed when the method returns. FirstOrDefault has already run the
            // query by then.
            using var manager = new ContextManager(this.DbContextFactory, context);
            return this.GetDbSet(manager.Context)
                       .Where(p => p.AssetId == id)
                       .Include(fetchType)
                       .FirstOrDefault();
        }

        /// <summary>
        /// Compares the whole OrgUnitPath for equality, so devices in child OUs of ouPath are not
        /// returned. When nothing matches, the result is an empty list rather than null.
        /// </summary>
        public List<Domain.ChromeOs.ChromeOs> GetAllByOuPath(string ouPath, FetchType fetchType,
            EntityFramework.Toolkit.IDbContext context)
        {
            using var manager = new ContextManager(this.DbContextFactory, context);
            return this.GetDbSet(manager.Context)
                       .Where(p => ouPath == p.OrgUnitPath)
                       .Include(fetchType)
                       .ToList();
        }

        /// <summary>
        /// ids.Contains is translated into an SQL IN list over DeviceId. An empty ids list yields
        /// an empty result, and IDs with no device are simply absent, so the result can be shorter
        /// than ids.
        /// </summary>
        public List<Domain.ChromeOs.ChromeOs> GetAllChromeOsByDeviceIds(
            List<string> ids,
            FetchType fetchType,
            EntityFramework.Toolkit.IDbContext context)
        {
            using var manager = new ContextManager(this.DbContextFactory, context);
            return this.GetDbSet(manager.Context)
                       .Where(p => ids.Contains(p.DeviceId))
                       .Include(fetchType)
                       .ToList();
        }

        /// <summary>
        /// Works like GetChromeOsByAssetId but is keyed on DeviceId; it returns null when no device
        /// matches.
        /// </summary>
        public Domain.ChromeOs.ChromeOs GetChromeOsByDeviceId(
            string id,
            FetchType fetchType,
            EntityFramework.Toolkit.IDbContext context
        )
        {
            using var manager = new ContextManager(this.DbContextFactory, context);
           
            return this.GetDbSet(manager.Context)
                .Where(p => p.DeviceId == id)
                .Include(fetchType)
                .FirstOrDefault();
        }

        /// <summary>
        /// FirstOrDefault gives null when no device has this asset ID, and then null is returned
        /// in place of OrgUnitPath.
        /// </summary>
        public string GetOuByAssetId(int id,
            EntityFramework.Toolkit.IDbContext context)
        {
            using var manager = new ContextManager(this.DbContextFactory, context);
            return FirstOrDefault(a => a.AssetId == id, manager.Context)?.OrgUnitPath;
        }

        /// <summary>
        /// Projects each device row to its Asset, so the list holds one entry per device and no
        /// FetchType includes apply.
        /// </summary>
        public List<Asset> GetAllChromeOsAssets(EntityFramework.Toolkit.IDbContext context)
        {
            using var manager = new ContextManager(this.DbContextFactory, context);
            return this.GetDbSet(manager.Context).Select(t => t.Asset).ToList();
        }
    }
}
