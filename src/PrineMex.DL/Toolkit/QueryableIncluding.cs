/*
 * Fluent wrapper that accumulates Entity Framework Include calls on a query. Each Include replaces
 * the stored query with the extended one and returns this same instance, so calls chain before
 * enumeration. The class implements no interface, but its public GetEnumerator lets foreach
 * consume it, while Expression, ElementType and Provider forward those of the wrapped query.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace PrineMex.DL.Toolkit
{
    public class QueryableIncluding<T> where T : class
    {
        private IQueryable<T> query;
        private readonly DbContext dbContext;

        public QueryableIncluding(IQueryable<T> query, DbContext dbContext)
        {
            this.query = query;
            this.dbContext = dbContext;
        }

        public QueryableIncluding<T> Include(Expression<System.Func<T, object>> includeExpression)
        {
            query = query.Include(includeExpression);
            return this;
        }

        public QueryableIncluding<T> Include(string includePath)
        {
            query = query.Include(includePath);
            return this;
        }

        public QueryableIncluding<T> IncludeAllRelated()
        {
            // Adds one Include per navigation property name that GetNavigationProperties reports
            // for T on the held context.
            foreach (var navProp in dbContext.GetNavigationProperties<T>())
            {
                query = query.Include(navProp.Name);
            }

            return this;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return query.GetEnumerator();
        }

        public Expression Expression => query.Expression;
        public System.Type ElementType => query.ElementType;
        public IQueryProvider Provider => query.Provider;
    }
}
