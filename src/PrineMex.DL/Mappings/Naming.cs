using System;
using System.Linq.Expressions;

namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Table and column names taken from the entity: a table is named after its entity type and a
    /// column after its property.
    /// </summary>
    public static class Naming
    {
        public static string GetTableName<TEntity>()
        {
            return typeof(TEntity).Name;
        }

        public static string GetColumnName<TEntity>(Expression<Func<TEntity, object>> property)
        {
            var body = property.Body is UnaryExpression convert ? convert.Operand : property.Body;
            return ((MemberExpression)body).Member.Name;
        }
    }
}
