// Stands in for the batch Delete() and Update() extensions of Z.EntityFramework.Plus.EF6. They run
// at once in the database, outside the change tracker: the matching rows are read, then deleted or
// updated by key with parameterized SQL through EntityFramework 6.
using System;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Linq.Expressions;

namespace Z.EntityFramework.Plus
{
    public static class BatchExtensions
    {
        /// <summary>
        /// Deletes every row the query matches; returns the number of rows deleted.
        /// </summary>
        public static int Delete<T>(this IQueryable<T> query) where T : class
        {
            ObjectQuery<T> objectQuery;
            var table = BatchTable<T>.For(query, out objectQuery);
            var rows = objectQuery.Execute(MergeOption.NoTracking).ToList();
            return table.ExecuteByKey("DELETE FROM " + table.Table, new object[0], rows);
        }

        /// <summary>
        /// Sets, on every row the query matches, the members that the initializer
        /// (x => new T { A = ..., B = ... }) assigns; returns the number of rows updated.
        /// </summary>
        public static int Update<T>(this IQueryable<T> query, Expression<Func<T, T>> updateFactory) where T : class
        {
            var init = updateFactory.Body as MemberInitExpression;
            if (init == null)
            {
                throw new NotSupportedException("Batch update needs a member initializer: x => new T { ... }.");
            }

            ObjectQuery<T> objectQuery;
            var table = BatchTable<T>.For(query, out objectQuery);
            var rows = objectQuery.Execute(MergeOption.NoTracking).ToList();
            var members = init.Bindings.Select(b => b.Member.Name).ToList();
            string set = string.Join(", ", members.Select((m, i) => "[" + table.ColumnOf(m) + "] = {" + i + "}"));
            string statement = "UPDATE " + table.Table + " SET " + set;
            var factory = updateFactory.Compile();

            if (!UsesParameter(init, updateFactory.Parameters[0]))
            {
                // The values do not depend on the row: one statement for all rows.
                return table.ExecuteByKey(statement, ValuesOf(factory(null), members), rows);
            }

            int affected = 0;
            foreach (var row in rows)
            {
                affected += table.ExecuteByKey(statement, ValuesOf(factory(row), members), new[] { row });
            }

            return affected;
        }

        private static object[] ValuesOf<T>(T updated, System.Collections.Generic.List<string> members)
        {
            return members.Select(m => typeof(T).GetProperty(m).GetValue(updated)).ToArray();
        }

        private static bool UsesParameter(Expression body, ParameterExpression parameter)
        {
            var finder = new ParameterFinder(parameter);
            finder.Visit(body);
            return finder.Found;
        }

        private sealed class ParameterFinder : ExpressionVisitor
        {
            private readonly ParameterExpression _parameter;

            public ParameterFinder(ParameterExpression parameter)
            {
                _parameter = parameter;
            }

            public bool Found { get; private set; }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                Found |= node == _parameter;
                return node;
            }
        }
    }
}
