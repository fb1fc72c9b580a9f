// SQL Server stand-in: INSERT, UPDATE and DELETE through a view, as SQL Server allows on a view that selects the
// columns of one base table (its computed columns are not written through it). The statement is rewritten to name the
// base table and its columns before translation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServer
{
    public static class UpdatableView
    {
        /// <summary>Points a modification whose target is a one-table view at that table.</summary>
        public static void Rewrite(TSqlStatement statement, Catalog catalog)
        {
            TableReference target = statement switch
            {
                InsertStatement insert => insert.InsertSpecification.Target,
                UpdateStatement update => update.UpdateSpecification.Target,
                DeleteStatement delete => delete.DeleteSpecification.Target,
                _ => null
            };
            if (!(target is NamedTableReference named))
            {
                return;
            }
            Catalog.Table view = catalog.Find(named.SchemaObject.SchemaIdentifier?.Value, named.SchemaObject.BaseIdentifier.Value);
            if (view == null || view.Type != "V")
            {
                return;
            }
            var script = (TSqlScript)new TSql160Parser(true).Parse(new StringReader(view.Definition), out IList<ParseError> errors);
            var body = script.Batches.SelectMany(b => b.Statements).OfType<ViewStatementBody>().FirstOrDefault();
            if (errors.Count > 0 || !(body?.SelectStatement.QueryExpression is QuerySpecification query)
                || query.FromClause?.TableReferences.Count != 1 || !(query.FromClause.TableReferences[0] is NamedTableReference source))
            {
                return;
            }
            var columns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (SelectElement element in query.SelectElements)
            {
                if (element is SelectScalarExpression scalar && scalar.Expression is ColumnReferenceExpression column && column.MultiPartIdentifier != null)
                {
                    string baseName = column.MultiPartIdentifier.Identifiers.Last().Value;
                    columns[scalar.ColumnName?.Value ?? baseName] = baseName;
                }
            }
            string alias = named.Alias?.Value ?? view.Name;
            named.SchemaObject = source.SchemaObject;
            named.Alias = new Identifier { Value = alias };
            statement.Accept(new ColumnRenamer(columns, alias));
        }

        sealed class ColumnRenamer : TSqlFragmentVisitor
        {
            readonly Dictionary<string, string> _columns;
            readonly string _alias;

            public ColumnRenamer(Dictionary<string, string> columns, string alias)
            {
                _columns = columns;
                _alias = alias;
            }

            public override void Visit(ColumnReferenceExpression node)
            {
                IList<Identifier> parts = node.MultiPartIdentifier?.Identifiers;
                if (parts == null || parts.Count > 2 || parts.Count == 2 && !parts[0].Value.Equals(_alias, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                if (_columns.TryGetValue(parts[parts.Count - 1].Value, out string baseName))
                {
                    parts[parts.Count - 1].Value = baseName;
                }
            }
        }
    }
}
