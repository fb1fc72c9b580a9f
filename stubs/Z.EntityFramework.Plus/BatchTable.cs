// Stands in for the table lookup behind the batch Delete()/Update() of Z.EntityFramework.Plus.EF6:
// it finds, from EntityFramework 6's own mapping metadata, the table, key and columns of an entity
// type, and the object query and context behind an IQueryable.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Z.EntityFramework.Plus
{
    internal sealed class BatchTable<T> where T : class
    {
        private const int RowsPerCommand = 100;

        private readonly ObjectContext _context;
        private readonly string _table;
        private readonly Dictionary<string, string> _columns;
        private readonly List<PropertyInfo> _keyProperties;

        private BatchTable(ObjectQuery<T> query)
        {
            _context = query.Context;
            var workspace = _context.MetadataWorkspace;
            var entitySet = _context.CreateObjectSet<T>().EntitySet;
            var fragments = workspace.GetItems<EntityContainerMapping>(DataSpace.CSSpace)
                .SelectMany(c => c.EntitySetMappings)
                .Single(m => m.EntitySet == entitySet)
                .EntityTypeMappings.SelectMany(m => m.Fragments).ToList();
            if (fragments.Count != 1)
            {
                throw new NotSupportedException("Batch operations need an entity type mapped to one table: " + typeof(T).Name);
            }

            var storeSet = fragments[0].StoreEntitySet;
            _table = "[" + (storeSet.Schema ?? "dbo") + "].[" + (storeSet.Table ?? storeSet.Name) + "]";
            _columns = fragments[0].PropertyMappings.OfType<ScalarPropertyMapping>()
                .ToDictionary(p => p.Property.Name, p => p.Column.Name);
            _keyProperties = entitySet.ElementType.KeyMembers.Select(k => typeof(T).GetProperty(k.Name)).ToList();
        }

        public static BatchTable<T> For(IQueryable<T> query, out ObjectQuery<T> objectQuery)
        {
            objectQuery = query as ObjectQuery<T>;
            if (objectQuery == null)
            {
                // A DbQuery<T> keeps its ObjectQuery<T> in its (internal) InternalQuery.
                var internalQuery = query.GetType().GetProperty("InternalQuery", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.GetValue(query);
                objectQuery = internalQuery?.GetType().GetProperty("ObjectQuery", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(internalQuery) as ObjectQuery<T>;
            }

            if (objectQuery == null)
            {
                throw new NotSupportedException("Batch operations need an Entity Framework query.");
            }

            return new BatchTable<T>(objectQuery);
        }

        public string ColumnOf(string propertyName)
        {
            string column;
            if (!_columns.TryGetValue(propertyName, out column))
            {
                throw new NotSupportedException("Batch update sets scalar properties only: " + typeof(T).Name + "." + propertyName);
            }

            return column;
        }

        /// <summary>
        /// Runs the statement with a WHERE on the rows' keys, one command per RowsPerCommand rows;
        /// the statement's own values are {0}..{n-1}. Returns the rows affected.
        /// </summary>
        public int ExecuteByKey(string statement, object[] statementValues, IList<T> rows)
        {
            int affected = 0;
            for (int start = 0; start < rows.Count; start += RowsPerCommand)
            {
                var values = new List<object>(statementValues);
                var where = new StringBuilder();
                foreach (var row in rows.Skip(start).Take(RowsPerCommand))
                {
                    where.Append(where.Length == 0 ? "(" : " OR (");
                    for (int k = 0; k < _keyProperties.Count; k++)
                    {
                        where.Append(k == 0 ? "" : " AND ").Append('[').Append(ColumnOf(_keyProperties[k].Name)).Append("] = {")
                            .Append(values.Count.ToString(CultureInfo.InvariantCulture)).Append('}');
                        values.Add(_keyProperties[k].GetValue(row));
                    }

                    where.Append(')');
                }

                affected += _context.ExecuteStoreCommand(statement + " WHERE " + where, values.ToArray());
            }

            return affected;
        }

        public string Table
        {
            get { return _table; }
        }
    }
}
