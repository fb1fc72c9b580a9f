/*
 * Adds an Include overload to AirWatch device queries that picks, by FetchType, which related
 * asset data to load through Z.EntityFramework.Plus path includes. None leaves the query as it is.
 * EntityFrameworkPlus loads the asset with its Dns, Ips and OSSystem. EntityFramework loads the
 * same paths and also the asset's ConflictHistory.
 */
using System;
using System.Linq;
using PrineMex.Domain.AirWatch;
using PrineMex.Domain.Enums;
using Z.EntityFramework.Plus;

namespace PrineMex.DL.Repositories.AirWatch
{
    public static class AirWatchDeviceRepositoryExtensions
    {
        public static IQueryable<AirWatchDevice> Include(
            this IQueryable<AirWatchDevice> query,
            FetchType fetchType)
        {
            switch (fetchType)
            {
                case FetchType.None:
                    return query;
                case FetchType.EntityFrameworkPlus:
                    return query
                        .IncludeOptimizedByPath("Asset")
                        .IncludeOptimizedByPath("Asset.Dns")
                        .IncludeOptimizedByPath("Asset.Ips")
                        .IncludeOptimizedByPath("Asset.OSSystem");
                case FetchType.EntityFramework:
                    return query
                        .IncludeOptimizedByPath("Asset")
                        .IncludeOptimizedByPath("Asset.Dns")
                        .IncludeOptimizedByPath("Asset.Ips")
                        .IncludeOptimizedByPath("Asset.OSSystem")
                        .IncludeOptimizedByPath("Asset.ConflictHistory");
                default:
                    // Any FetchType value other than these three throws rather than returning a
                    // query with no includes.
                    throw new ArgumentOutOfRangeException("fetchType", fetchType, null);
            }
        }
    }
}
