/*
 * Loads an Office 365 organization by tenant id along with its child collections, and deletes an
 * organization together with those children in one save. Both methods work through a
 * ContextManager built from the repository's factory and the caller's context. RemoveAndSave walks
 * the same collections that GetByTenantId eager-loads, so an organization fetched that way arrives
 * with everything it enumerates.
 */
using System;
using System.Data.Entity;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Office365;
using PrineMex.IDL.Office365;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Office365
{
    public class Office365OrganizationRepository : RepositoryBase<Office365Organization>, IOffice365OrganizationRepository
    {
        public Office365OrganizationRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public Office365Organization GetByTenantId(Guid tenantId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // The Include chain also loads nested collections, such as group users and license
                // users and service plans. FirstOrDefault returns null when no organization has
                // the tenant id.
                return GetDbSet(contextManager.Context)
                    .Include(org => org.Domains)
                    .Include(org => org.Users)
                    .Include(org => org.Groups)
                    .Include(org => org.Groups.Select(g => g.Users))
                    .Include(org => org.Mailboxes)
                    .Include(org => org.Licenses)
                    .Include(org => org.Licenses.Select(lic => lic.Users))
                    .Include(org => org.Licenses.Select(lic => lic.ServicePlans))
                    .Include(org => org.AssignedPlans)
                    .Include(org => org.Contacts)
                    .Include(org => org.ActiveSyncDevices)
                    .FirstOrDefault(organization => organization.TenantId == tenantId);
            }
        }

        public void RemoveAndSave(Office365Organization organization, IDbContext context)
        {
            // A null organization, for example from GetByTenantId with an unknown tenant, is a
            // no-op and nothing is saved.
            if (organization == null)
            {
                return;
            }

            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // Each ToArray snapshots a collection, so that deleting an entity cannot change
                // the collection being enumerated.
                foreach (var domain in organization.Domains.ToArray())
                {
                    cm.Context.Delete(domain);
                }

                foreach (var license in organization.Licenses.ToArray())
                {
                    // Service plans are deleted before their license. The license's users are not
                    // deleted here, only the license itself.
                    foreach (var servicePlan in license.ServicePlans.ToArray())
                    {
                        cm.Context.Delete(servicePlan);
                    }

                    cm.Context.Delete(license);
                }

                foreach (var mailbox in organization.Mailboxes.ToArray())
                {
                    cm.Context.Delete(mailbox);
                }

                foreach (var group in organization.Groups.ToArray())
                {
                    cm.Context.Delete(group);
                }

                foreach (var user in organization.Users.ToArray())
                {
                    cm.Context.Delete(user);
                }

                foreach (var assignedPlan in organization.AssignedPlans.ToArray())
                {
                    cm.Context.Delete(assignedPlan);
                }

                foreach (var contact in organization.Contacts.ToArray())
                {
                    cm.Context.Delete(contact);
                }

                foreach (var dev in organization.ActiveSyncDevices.ToArray())
                {
                    cm.Context.Delete(dev);
                }

                // The organization is deleted after all its children. The single SaveChanges then
                // commits every deletion together.
                cm.Context.Delete(organization);
                cm.Context.SaveChanges();
            }
        }
    }
}
