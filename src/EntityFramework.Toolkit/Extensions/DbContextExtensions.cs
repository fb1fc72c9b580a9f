using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;

namespace EntityFramework.Toolkit.Extensions
{
    public static class DbContextExtensions
    {
        /// <summary>
        /// Adds the entity when no row with its key exists, else copies its values onto the tracked
        /// row. Returns the tracked instance. Nothing is written until the next save.
        /// </summary>
        public static TEntity AddOrUpdate<TEntity>(this DbContext context, TEntity entity) where TEntity : class
        {
            var set = context.Set<TEntity>();
            object[] keyValues = GetKeyValues(context, entity);
            TEntity existing = keyValues.Any(k => k == null) ? null : set.Find(keyValues);
            if (existing == null)
            {
                return set.Add(entity);
            }

            if (!ReferenceEquals(existing, entity))
            {
                context.Entry(existing).CurrentValues.SetValues(entity);
            }

            return existing;
        }

        /// <summary>
        /// All scalar properties of the entry.
        /// </summary>
        public static IEnumerable<DbPropertyEntry> GetProperties(this DbEntityEntry entry)
        {
            var values = entry.State == EntityState.Deleted ? entry.OriginalValues : entry.CurrentValues;
            return values.PropertyNames.Select(entry.Property).ToList();
        }

        private static object[] GetKeyValues<TEntity>(DbContext context, TEntity entity) where TEntity : class
        {
            var objectContext = ((IObjectContextAdapter)context).ObjectContext;
            Type type = ObjectContext.GetObjectType(entity.GetType());
            var keyMembers = objectContext.CreateObjectSet<TEntity>().EntitySet.ElementType.KeyMembers;
            return keyMembers.Select(k => type.GetProperty(k.Name).GetValue(entity)).ToArray();
        }
    }
}
