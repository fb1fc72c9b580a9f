/*
 * Loads and removes Exchange server records through Entity Framework, with each method using the
 * context that a ContextManager gets from the factory and the caller's context. The two loaders
 * can include the server's users, groups with their members, mailboxes with statistics and
 * addresses, licenses and ActiveSync devices, so one query returns the whole graph. RemoveAndSave
 * then walks that graph and deletes the dependent rows before the server itself.
 */
using EntityFramework.Toolkit;
using EntityFramework.Toolkit.Extensions;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Exchange;
using PrineMex.IDL.Exchange;
using System.Linq;
using Z.EntityFramework.Plus;

namespace PrineMex.DL.Repositories.Exchange
{
    public class ExchangeServerRepository : RepositoryBase<ExchangeServer>, IExchangeServerRepository
    {
        public ExchangeServerRepository(PrineMex.IDL.Toolkit.IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Matches mailserverId against the server's primary key Id, not AssetId. Returns null when
        /// no row matches.
        /// </summary>
        public ExchangeServer GetByMailserverId(int mailserverId, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory,
                context,
                null))
            {
                return GetDbSet(cm.Context)
                    .Include(t => t.Users)
                    .Include(t => t.Groups)
                    .Include(t => t.Groups.Select(g => g.GroupMembers))
                    .Include(t => t.Mailboxes)
                    .Include(t => t.Mailboxes.Select(m => m.Statistics))
                    .Include(t => t.Mailboxes.Select(m => m.Addresses))
                    .Include(t => t.Licenses)
                    .Include(t => t.ActiveSyncDevices)
                    .FirstOrDefault(t => t.Id == mailserverId);
            }
        }

        public ExchangeServer GetByAssetId(int assetId, IDbContext context, bool full = true)
        {
            using (var cm = new ContextManager(DbContextFactory,
                context,
                null))
            {
                // With full set to false, only the server row is read and none of its related
                // collections are included.
                if (full)
                {
                    return GetDbSet(cm.Context)
                        .Include(t => t.Users)
                        .Include(t => t.Groups)
                        .Include(t => t.Groups.Select(g => g.GroupMembers))
                        .Include(t => t.Mailboxes)
                        .Include(t => t.Mailboxes.Select(m => m.Statistics))
                        .Include(t => t.Mailboxes.Select(m => m.Addresses))
                        .Include(t => t.Licenses)
                        .Include(t => t.ActiveSyncDevices)
                        .FirstOrDefault(t => t.AssetId == assetId);
                }
                return GetDbSet(cm.Context).FirstOrDefault(t => t.AssetId == assetId);
            }
        }

        /// <summary>
        /// A null server is ignored. Each Where(...).Delete() is a Z.EntityFramework.Plus batch
        /// delete that runs in the database right away, outside the change tracker.
        /// </summary>
        public void RemoveAndSave(ExchangeServer mailserver, IDbContext context)
        {
            if (null == mailserver)
                return;
            using (var cm = new ContextManager(DbContextFactory,
                context,
                null))
            {
                cm.Context.Set<ExchangeUser>()
                    .Where(t => t.ServerId == mailserver.Id)
                    .Delete();
                cm.Context.SaveChanges();
                cm.Context.Set<ExchangeLicense>()
                    .Where(t => t.ServerId == mailserver.Id)
                    .Delete();
                cm.Context.SaveChanges();
                // Relies on Groups being loaded on the passed entity, as the full loaders do.
                // Members are deleted group by group before the groups themselves, so no member
                // row is left pointing at a removed group.
                foreach (var group in mailserver.Groups.ToArray())
                {
                    cm.Context.Set<ExchangeGroupMember>()
                        .Where(t => t.GroupId == group.Id)
                        .Delete();
                }
                cm.Context.Set<ExchangeGroup>()
                    .Where(t => t.ServerId == mailserver.Id)
                    .Delete();
                cm.Context.SaveChanges();
                // Mailboxes follow the same order: each mailbox's addresses and statistics go
                // before the mailbox rows. The Mailboxes collection must already be loaded.
                foreach (var mailbox in mailserver.Mailboxes.ToArray())
                {
                    cm.Context.Set<ExchangeMailboxAddress>()
                        .Where(t => t.MailboxId == mailbox.Id)
                        .Delete();
                    cm.Context.Set<ExchangeMailboxStatistics>()
                        .Where(t => t.MailboxId == mailbox.Id)
                        .Delete();
                }
                cm.Context.Set<ExchangeMailbox>()
                    .Where(t => t.ServerId == mailserver.Id)
                    .Delete();
                cm.Context.SaveChanges();
                cm.Context.Set<ExchangeActiveSyncDevice>()
                    .Where(t => t.ServerId == mailserver.Id)
                    .Delete();
                // The server itself is removed through the context and written by the final
                // SaveChanges, after all its dependents are gone.
                cm.Context.Delete(mailserver);
                cm.Context.SaveChanges();
            }
        }
    }
}
