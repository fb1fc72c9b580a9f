// Stands in for the IncludeOptimized extensions of Z.EntityFramework.Plus.EF6: each include is
// handed on to EntityFramework 6's own Include.
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Z.EntityFramework.Plus
{
    public static class QueryIncludeOptimizedExtensions
    {
        /// <summary>
        /// Eager-loads the navigation property that the expression names.
        /// </summary>
        public static IQueryable<T> IncludeOptimized<T, TChild>(this IQueryable<T> query, Expression<Func<T, TChild>> navigationPath) where T : class
        {
            return System.Data.Entity.QueryableExtensions.Include(query, navigationPath);
        }

        /// <summary>
        /// Eager-loads the dotted navigation path, e.g. "Asset.AssetType".
        /// </summary>
        public static IQueryable<T> IncludeOptimizedByPath<T>(this IQueryable<T> query, string navigationPath) where T : class
        {
            return System.Data.Entity.QueryableExtensions.Include(query, navigationPath);
        }
    }
}
