using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace EntityFramework.Toolkit
{
    /// <summary>
    /// A query on a set narrowed to given entity keys (see DbSetExtensions.WhereKey).
    /// </summary>
    public class KeyFilter<T> where T : class
    {
        private readonly DbSet<T> _set;
        private readonly Func<T, T> _keySource;

        public KeyFilter(DbSet<T> set, Func<T, T> keySource)
        {
            _set = set;
            _keySource = keySource;
        }

        /// <summary>
        /// The rows whose key equals the key of one of the entities; null when there are no
        /// entities.
        /// </summary>
        public IQueryable<T> In(IEnumerable<T> entities)
        {
            var keyed = entities.Select(_keySource).ToList();
            if (keyed.Count == 0)
            {
                return null;
            }

            var keyProperties = KeyPropertiesOf(_set);
            var row = Expression.Parameter(typeof(T), "row");
            Expression any = null;
            foreach (var entity in keyed)
            {
                Expression all = null;
                foreach (var property in keyProperties)
                {
                    var value = Expression.Constant(property.GetValue(entity), property.PropertyType);
                    var equal = Expression.Equal(Expression.Property(row, property), value);
                    all = all == null ? equal : Expression.AndAlso(all, equal);
                }

                any = any == null ? all : Expression.OrElse(any, all);
            }

            return _set.Where(Expression.Lambda<Func<T, bool>>(any, row));
        }

        private static List<PropertyInfo> KeyPropertiesOf(DbSet<T> set)
        {
            // A DbSet<T> keeps its ObjectQuery<T> in its (internal) InternalQuery.
            var internalQuery = typeof(System.Data.Entity.Infrastructure.DbQuery<T>).GetProperty("InternalQuery", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(set);
            var objectQuery = (ObjectQuery<T>)internalQuery.GetType().GetProperty("ObjectQuery", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(internalQuery);
            return objectQuery.Context.CreateObjectSet<T>().EntitySet.ElementType.KeyMembers
                .Select(k => typeof(T).GetProperty(k.Name)).ToList();
        }
    }
}
