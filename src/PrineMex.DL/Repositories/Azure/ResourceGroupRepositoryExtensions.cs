/*
 * Turns a FetchType into eager-loading instructions for ResourceGroup queries, so a repository can
 * call query.Include(fetchType) before materializing. Each related collection is named by a string
 * path passed to Z.EntityFramework.Plus IncludeOptimizedByPath. The compiler does not check these
 * strings against ResourceGroup's properties, so renaming a navigation property also needs the
 * matching string changed here.
 */
using System;
using System.Data.Entity;
using System.Linq;
using PrineMex.Domain;
using PrineMex.Domain.AzureScanning;
using PrineMex.Domain.Enums;
using Z.EntityFramework.Plus;

namespace PrineMex.DL.Repositories.Azure
{
    public static class ResourceGroupRepositoryExtensions
    {
        /// <summary>
        /// Chains one IncludeOptimizedByPath per path onto the query and returns the extended
        /// query. Nothing runs against the database until the caller materializes it, and LazyLoad
        /// hands the query back unchanged.
        /// </summary>
        public static IQueryable<ResourceGroup> Include(
            this IQueryable<ResourceGroup> query,
            FetchType fetchType
        )
        {
            // IncludeAll loads the ten child collections one level deep. OnlyIdentity loads the
            // same ten, plus ServiceDependencies under seven of them (not PrivateEndpoints,
            // SqlServerCapabilities or SqlElasticPools), so it fetches a superset of IncludeAll.
            // Any other FetchType value, such as a newly added enum member, throws
            // ArgumentOutOfRangeException until it gets a case here.
            return fetchType switch {
                FetchType.LazyLoad => query,
                FetchType.IncludeAll => query.IncludeOptimizedByPath("AzStorageAccounts")
                                            .IncludeOptimizedByPath("AzFtStorageAccounts")
                                            .IncludeOptimizedByPath("AzSqlServers")
                                            .IncludeOptimizedByPath("AzVaults")
                                            .IncludeOptimizedByPath("AzWebsites")
                                            .IncludeOptimizedByPath("VirtualNetworks")
                                            .IncludeOptimizedByPath("AzManagedClusters")
                                            .IncludeOptimizedByPath("PrivateEndpoints")
                                            .IncludeOptimizedByPath("SqlServerCapabilities")
                                            .IncludeOptimizedByPath("SqlElasticPools"),
                FetchType.OnlyIdentity => query.IncludeOptimizedByPath("AzStorageAccounts")
                                               .IncludeOptimizedByPath("AzFtStorageAccounts")
                                               .IncludeOptimizedByPath("AzSqlServers")
                                               .IncludeOptimizedByPath("AzVaults")
                                               .IncludeOptimizedByPath("AzWebsites")
                                               .IncludeOptimizedByPath("VirtualNetworks")
                                               .IncludeOptimizedByPath("AzManagedClusters")
                                               .IncludeOptimizedByPath("PrivateEndpoints")
                                               .IncludeOptimizedByPath("SqlServerCapabilities")
                                               .IncludeOptimizedByPath("SqlElasticPools")
                                               .IncludeOptimizedByPath("AzStorageAccounts.ServiceDependencies")
                                               .IncludeOptimizedByPath("AzFtStorageAccounts.ServiceDependencies")
                                               .IncludeOptimizedByPath("AzSqlServers.ServiceDependencies")
                                               .IncludeOptimizedByPath("AzVaults.ServiceDependencies")
                                               .IncludeOptimizedByPath("AzWebsites.ServiceDependencies")
                                               .IncludeOptimizedByPath("VirtualNetworks.ServiceDependencies")
                                               .IncludeOptimizedByPath("AzManagedClusters.ServiceDependencies"),
                _ => throw new ArgumentOutOfRangeException(nameof(fetchType), fetchType, null)
            };
        }
    }
}
