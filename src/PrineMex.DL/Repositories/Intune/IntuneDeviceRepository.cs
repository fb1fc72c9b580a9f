/*
 * Gives data access to Intune device records through the shared repository base, adding a lookup
 * of one device by its asset id inside a caller-supplied context.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Intune;
using PrineMex.IDL.Intune;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Intune
{
    /// <summary>
    /// Repository class for Intune Device Entity to retrieve the data
    /// </summary>
    public class IntuneDeviceRepository : RepositoryBase<IntuneDevice>, IIntuneDeviceRepository
    {
        public IntuneDeviceRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public IntuneDevice FindByAssetId(int id, IDbContext context)
        {
            // The first device whose AssetId equals the given id is returned.
            return FirstOrDefault(e => e.AssetId == id, context);
        }
    }
}
