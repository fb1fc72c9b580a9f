using System;
using System.Linq;
using System.Linq.Expressions;

namespace EntityFramework.Toolkit.Extensions
{
    public static class QueryableExtensions
    {
        /// <summary>
        /// Eager-loads the navigation property named by the expression.
        /// </summary>
        public static IQueryable<T> Include<T, TProperty>(this IQueryable<T> source, Expression<Func<T, TProperty>> path) where T : class
        {
            return System.Data.Entity.QueryableExtensions.Include(source, path);
        }
    }
}
