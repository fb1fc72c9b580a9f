/*
 * Stores and queries radar-seen devices by MAC address and last-seen time. Cleanup deletes rows
 * seen before a cutoff and raises that cutoff so that about the newest 100000 rows remain. Lookups
 * return rows or MAC and last-seen pairs, and each read calls ToList before its context manager is
 * disposed.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Recognition;
using PrineMex.IDL.Toolkit;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;

namespace PrineMex.DL.Repositories.Recognition
{
    public partial class AssetRadarDeviceRepository : RepositoryBase<AssetRadarDevice>, IAssetRadarDeviceRepository
    {
        public AssetRadarDeviceRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public void RemoveOlderThanAndSave(DateTime olderThanDateTime, IDbContext context)
        {
            using (var ctx = new ContextManager(DbContextFactory, context))
            {
                var set = GetDbSet(ctx.Context);
                // Takes the 100001st row when sorted newest first; this is null when there are
                // 100000 rows or fewer.
                var dev = set.OrderByDescending(x => x.LastSeen).Skip(100000).FirstOrDefault();
                // If that row is newer than the requested cutoff, the cutoff moves up to its time.
                // For example, with a cutoff of day 10 and that row seen on day 20, every row
                // before day 20 is removed, and rows tied at day 20 stay.
                if (dev != null && dev.LastSeen > olderThanDateTime)
                {
                    olderThanDateTime = dev.LastSeen;
                }

                RemoveBy(x => x.LastSeen < olderThanDateTime, ctx.Context);
                // Saves through the same managed context that RemoveBy was given.
                ctx.Context.SaveChanges();
            }
        }

        public List<AssetRadarDevice> GetAssetRadarDevicesByMac(IDbContext context, string macAddress)
        {
            using (var ctx = new ContextManager(DbContextFactory, context))
            {
                var set = GetDbSet(ctx.Context);
                return set
                    .Where(x => x.MacAddress == macAddress)
                    .ToList();
            }
        }

        /// <summary>
        /// Reads the whole table without change tracking, so the returned entities are not tracked
        /// by the context.
        /// </summary>
        public override IList<AssetRadarDevice> GetAllAsNoTracking(IDbContext context)
        {
            using (var ctx = new ContextManager(DbContextFactory, context))
            {
                return ctx.Context.Set<AssetRadarDevice>().AsNoTracking().ToList();
            }
        }

        public IEnumerable<AssetRadarDevice> GetExistingDevices(IDbContext context, DateTime beforeLastSeen)
        {
            using (var ctx = new ContextManager(DbContextFactory, context))
            {
                var set = ctx.Context.Set<AssetRadarDevice>().AsNoTracking();

                // Takes the first row of each MAC group, with no ordering applied, and keeps it
                // only if that row was seen at or after beforeLastSeen.
                return set
                    .GroupBy(x => x.MacAddress).Select(g => g.FirstOrDefault())
                    .Where(x => x != null && x.LastSeen >= beforeLastSeen)
                    .ToList();
            }
        }

        public IList<MacAddressLastSeen> GetLastSeenByMacAddresses(List<string> macAddresses, IDbContext context)
        {
            using (var ctx = new ContextManager(DbContextFactory, context))
            {
                var set = GetDbSet(ctx.Context);

                // A MAC with several rows yields several pairs, and an empty list matches nothing.
                return set
                    .Where(x => macAddresses.Contains(x.MacAddress))
                    .Select(x => new MacAddressLastSeen { MacAddress = x.MacAddress, LastSeen = x.LastSeen })
                    .ToList();
            }
        }
    }
}
