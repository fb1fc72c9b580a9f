/*
 * Binds the Windows computer exclusion entity to the shared repository base; the class adds only a
 * constructor that forwards the context factory.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL;
using PrineMex.IDL.AssetExclusion;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.AssetExclusion
{
    public class WindowsComputerExclusionRepository
        : RepositoryBase<Domain.AssetExclusion.WindowsComputerExclusion>, IWindowsComputerExclusionRepository
    {
        public WindowsComputerExclusionRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
