// Stands in for ActiveQueryBuilder.Web.Server.QueryBuilder: one query being edited, identified by
// its id; it holds the query's SQL text.
namespace ActiveQueryBuilder.Web.Server
{
    public class QueryBuilder
    {
        public QueryBuilder(string id)
        {
            Id = id;
            SQL = "";
        }

        public string Id { get; private set; }

        /// <summary>
        /// The SQL text of the query.
        /// </summary>
        public string SQL { get; set; }
    }
}
