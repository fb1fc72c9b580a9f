/*
 * Adds an Include overload to AirWatch organization group queries that picks, by FetchType, how
 * deep to load the group's users and their devices through Z.EntityFramework.Plus path includes.
 * The chains reach back to each device's user and group, so loaded devices carry those navigations
 * as well as their asset.
 */
using System;
using System.Linq;
using PrineMex.Domain.AirWatch;
using PrineMex.Domain.Enums;
using Z.EntityFramework.Plus;

namespace PrineMex.DL.Repositories.AirWatch
{
    public static class AirWatchRepositoryExtensions
    {
        public static IQueryable<AirWatchOrganizationGroup> Include(
            this IQueryable<AirWatchOrganizationGroup> query,
            FetchType fetchType)
        {
            switch (fetchType)
            {
                case FetchType.None:
                    return query;
                case FetchType.EntityFrameworkPlus:
                    return query
                        .IncludeOptimizedByPath("Users")
                        .IncludeOptimizedByPath("Users.AirWatchOrganizationGroup")
                        .IncludeOptimizedByPath("Users.Devices")
                        .IncludeOptimizedByPath("Users.Devices.AirWatchUser")
                        .IncludeOptimizedByPath("Users.Devices.AirWatchOrganizationGroup")
                        .IncludeOptimizedByPath("Users.Devices.Asset");
                // EntityFramework loads every path that EntityFrameworkPlus does and also each
                // device asset's ConflictHistory.
                case FetchType.EntityFramework:
                    return query
                        .IncludeOptimizedByPath("Users")
                        .IncludeOptimizedByPath("Users.AirWatchOrganizationGroup")
                        .IncludeOptimizedByPath("Users.Devices")
                        .IncludeOptimizedByPath("Users.Devices.AirWatchUser")
                        .IncludeOptimizedByPath("Users.Devices.AirWatchOrganizationGroup")
                        .IncludeOptimizedByPath("Users.Devices.Asset")
                        .IncludeOptimizedByPath("Users.Devices.Asset.ConflictHistory");
                default:
                    // A FetchType outside None and the two loading modes throws instead of falling
                    // back to no includes.
                    throw new ArgumentOutOfRangeException("fetchType", fetchType, null);
            }
        }
    }
}
