/*
 * Reads EC2 hosts through Entity Framework on top of the generic repository base, looking one up
 * by its host id or finding the hosts with an empty Instances collection.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.AWS.EC2;
using PrineMex.IDL.AWS;
using PrineMex.IDL.Toolkit;
using System.Collections.Generic;
using System.Linq;



namespace PrineMex.DL.Repositories.AWS
{
    public class HostRepository : RepositoryBase<Host>, IHostRepository
    {
        public HostRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
         
        }
        public Host FindByHostId(string hostId, IDbContext context)
        {

            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                // First throws when no host has this id, unlike the FirstOrDefault lookups that
                // return null.
                return GetDbSet(contextManager.Context).First(o => o.HostId == hostId);
            }
        }

        public List<Host> GetHostsThatHaveNoInstances(IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // The Count check is part of the query, so only hosts with zero related instances
                // are loaded.
                return GetDbSet(contextManager.Context).Where(o=>o.Instances.Count == 0).ToList();
            }
        }
    }
}
