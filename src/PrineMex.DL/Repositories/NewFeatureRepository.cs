/*
 * Typed repository for NewFeature records with no members of its own, so every operation comes
 * from RepositoryBase and the injected factory.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using EntityFramework.Toolkit;
using EntityFramework.Toolkit.Extensions;


namespace PrineMex.DL.Repositories
{
    public class NewFeatureRepository : RepositoryBase<NewFeature>, INewFeatureRepository
    {
        public NewFeatureRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {

        }
    }
}
