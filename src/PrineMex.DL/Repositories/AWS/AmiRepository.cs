/*
 * Repository for Ami entities that adds two queries to the shared base: a lookup by image id and a
 * list of AMIs with no instances. Both queries run on a context taken from a ContextManager built
 * from the factory and the caller's context.
 */
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AWS.EC2;
using PrineMex.IDL.AWS;
using PrineMex.IDL.Toolkit;
using PrineMex.DL.Toolkit;

namespace PrineMex.DL.Repositories.AWS
{
    public class AmiRepository : RepositoryBase<Ami>, IAmiRepository
    {
        public AmiRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public Ami FindByAmiId(string amiId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // FirstOrDefault runs the query inside the using block and returns null when no
                // ImageId matches.
                return GetDbSet(contextManager.Context).FirstOrDefault(a => a.ImageId == amiId);
            }
        }

        public System.Collections.Generic.List<Ami> GetAmisThatHaveNoInstances(IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // ToList materialises the results before the manager is disposed.
                return GetDbSet(contextManager.Context)
                    .Where(d => d.Instances.Count == 0)
                    .ToList();
            }
        }
    }
}
