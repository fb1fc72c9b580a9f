/*
 * Exposes Windows event exclusions through the shared repository base, adding no behaviour beyond
 * a constructor forwarding the context factory.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL;
using PrineMex.IDL.AssetExclusion;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.AssetExclusion
{
    public class WindowsEventExclusionRepository : RepositoryBase<Domain.AssetExclusion.WindowsEventExclusion>, IWindowsEventExclusionRepository
    {
        public WindowsEventExclusionRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
