// Stands in for ActiveQueryBuilder.Web.Server.QueryBuilderStore: the query builders of the current
// session, by id.
using System.Web;

namespace ActiveQueryBuilder.Web.Server
{
    public static class QueryBuilderStore
    {
        private const string SessionKeyPrefix = "ActiveQueryBuilder.";

        /// <summary>
        /// The session's query builder with the given id, or null.
        /// </summary>
        public static QueryBuilder Get(string id)
        {
            HttpContext context = HttpContext.Current;
            if (context == null || context.Session == null)
            {
                return null;
            }
            return context.Session[SessionKeyPrefix + id] as QueryBuilder;
        }

        /// <summary>
        /// A new, empty query builder kept in the session under the given id (it replaces an earlier
        /// one with that id).
        /// </summary>
        public static QueryBuilder Create(string id)
        {
            var queryBuilder = new QueryBuilder(id);
            HttpContext context = HttpContext.Current;
            if (context != null && context.Session != null)
            {
                context.Session[SessionKeyPrefix + id] = queryBuilder;
            }
            return queryBuilder;
        }
    }
}
