/*
 * Maps FetchType to eager loading for ChromeOs queries. Only IncludeAll adds work, loading Asset
 * and its AssetBasicInfo in one chain. LazyLoad and OnlyIdentity return the query unchanged, and
 * any other value throws ArgumentOutOfRangeException.
 */
using System.Data.Entity;
using System.Linq;
using PrineMex.Domain;
using PrineMex.Domain.ChromeOs;
using PrineMex.Domain.Enums;
using Z.EntityFramework.Plus;

namespace PrineMex.DL.Repositories.ChromeOs
{
    public static class ChromeOsRepositoryExtensions
    {
        public static IQueryable<Domain.ChromeOs.ChromeOs> Include(
            this IQueryable<Domain.ChromeOs.ChromeOs> query,
            FetchType fetchType
        )
        {
            return fetchType switch {
                FetchType.LazyLoad => query,
                FetchType.IncludeAll => query.IncludeOptimizedByPath("Asset")
                    .IncludeOptimizedByPath("Asset.AssetBasicInfo"),
                FetchType.OnlyIdentity => query,
                _ => throw new System.ArgumentOutOfRangeException(nameof(fetchType), fetchType, null)
            };
        }
    }
}
