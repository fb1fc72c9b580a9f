using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace EntityFramework.Toolkit
{
    public static class DbSetExtensions
    {
        /// <summary>
        /// Attaches every entity as unchanged.
        /// </summary>
        public static void AttachRange<T>(this DbSet<T> set, IEnumerable<T> entities) where T : class
        {
            foreach (var entity in entities)
            {
                set.Attach(entity);
            }
        }

        /// <summary>
        /// Starts a filter on the set's key: WhereKey(e => e).In(entities) gives the rows that have
        /// the keys of those entities.
        /// </summary>
        public static KeyFilter<T> WhereKey<T>(this DbSet<T> set, Expression<Func<T, T>> keySource) where T : class
        {
            return new KeyFilter<T>(set, keySource.Compile());
        }
    }
}
