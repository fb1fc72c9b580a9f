/*
 * Reads AWS EC2 containers and the instances and assets linked to them through Entity Framework,
 * on top of the generic repository base. Each query opens a ContextManager from the factory and
 * the caller's context and disposes it when the query returns. Results are materialized before
 * that disposal. Lookups return null when nothing matches, except GetInstancesByVpcId, which uses
 * First.
 */
using EntityFramework.Toolkit;
using EntityFramework.Toolkit.Extensions;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.AWS.EC2;
using PrineMex.IDL.AWS;
using PrineMex.IDL.Toolkit;
using System.Collections.Generic;
using System.Linq;



namespace PrineMex.DL.Repositories.AWS
{
    public class ContainerRepository : RepositoryBase<Container>, IContainerRepository
    {
        /// <summary>
        /// Passes the factory to the base class, which exposes it as DbContextFactory for the
        /// ContextManager built in each query.
        /// </summary>
        public ContainerRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
         
        }

        public List<Container> GetContainersByRegion(string regionCode, IDbContext context)
        {
            // ToList runs the query inside this using block, so the results are loaded before the
            // manager is disposed rather than enumerated lazily afterwards.
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context).Where(o => regionCode.Contains(o.RegionCode)).ToList();
            }
        }
        /// <summary>
        /// An empty vpcIds list matches no container and returns an empty list.
        /// </summary>
        public List<Container> GetContainersByVpcId(List<string> vpcIds, IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context).Where(o => vpcIds.Contains(o.VpcId)).ToList();
            }
        }

        public List<Instance> GetInstancesByRegion(string regionCode, IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context).SelectMany(o => o.Instances).Where(o => regionCode.Contains(o.RegionCode)).ToList();
            }
        }

        /// <summary>
        /// Flattens every container's Instances into one list and loads each instance's Asset in
        /// the same query, so callers can read Asset after the context is gone.
        /// </summary>
        public List<Instance> GetAllContainerInstances(IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context).SelectMany(o => o.Instances).Include(o => o.Asset).ToList();
            }
        }

        public List<PrineMex.Domain.Asset> GetAllContainerAssets(IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                // Projects each container to its Asset, giving one entry per container.
                return GetDbSet(contextManager.Context).Select(o => o.Asset).ToList();
            }
        }

        /// <summary>
        /// Delegates to the base class's FirstOrDefault with the same context rather than opening a
        /// ContextManager here.
        /// </summary>
        public Container FindByAssetId(int assetId, IDbContext context)
        {
            return FirstOrDefault(o => o.AssetId == assetId, context);
        }

        public List<Instance> GetInstancesByVpcId(string vpcId, IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                // Include loads the Instances collection so the returned list is filled; only the
                // first matching container's instances are returned, and First throws when no
                // container matches.
                return GetDbSet(contextManager.Context).Include(o => o.Instances)
                    .First(o => o.VpcId.Contains(vpcId)).Instances;
            }
        }


        public Instance GetInstanceByAssetId(int assetId, IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                // Queries the Instance set directly instead of going through containers, and
                // returns null when no instance has this asset id.
                return contextManager.Context.Set<Instance>().FirstOrDefault(o => o.AssetId == assetId);
            }
        }

        public Container GetContainerByContainerId(int containerId, IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context).FirstOrDefault(o => o.Id == containerId);
            }
        }
    }
}
