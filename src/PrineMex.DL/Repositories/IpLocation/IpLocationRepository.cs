/*
 * Exposes IP location records through the generic repository base alone, adding no queries or
 * members of its own.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.IpLocation;
using PrineMex.IDL.IpLocation;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.IpLocation
{
    /// <summary>
    /// The entity type is fully qualified because inside this namespace the bare name IpLocation
    /// resolves to the namespace.
    /// </summary>
    public class IpLocationRepository : RepositoryBase<Domain.IpLocation.IpLocation>, IIpLocationRepository
    {
        public IpLocationRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
