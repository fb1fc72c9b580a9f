// SQL Server stand-in: the catalog of declared SQL Server objects (tables, views, columns with their SQL Server
// types, keys, indexes, constraints, functions, procedures), kept in the SQLite file beside the data, plus the
// system views (sys.*, INFORMATION_SCHEMA.*, sysobjects...) that answer the client's catalog queries from it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServer
{
    public sealed class Catalog
    {
        static int _generation;

        readonly SqliteConnection _connection;
        readonly Dictionary<string, Table> _cache = new Dictionary<string, Table>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Table> _tempTables = new Dictionary<string, Table>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Table> _systemViews = new Dictionary<string, Table>(StringComparer.OrdinalIgnoreCase);
        int _seenGeneration = -1;

        public Catalog(SqliteConnection connection)
        {
            _connection = connection;
            foreach (var view in SystemViews)
            {
                var table = new Table { ObjectId = -100 - _systemViews.Count, Schema = view.Schema, Name = view.Name, Type = "V", IsSystem = true };
                foreach (string column in view.Columns.Split(','))
                {
                    string[] parts = column.Trim().Split(' ', 2);
                    table.Columns.Add(new Column { Name = parts[0], Type = SqlType.Parse(parts[1]), Nullable = true });
                }
                _systemViews[view.Schema + "." + view.Name] = table;
            }
        }

        /// <summary>Marks every session's cached catalog as stale (after DDL, commit or rollback).</summary>
        public static void Changed()
        {
            Interlocked.Increment(ref _generation);
        }

        /// <summary>The SQLite name of a table: dbo tables keep their name, other schemas are written "schema.name".</summary>
        public static string SqliteName(string schema, string name)
        {
            return schema == null || schema.Equals("dbo", StringComparison.OrdinalIgnoreCase) || name.StartsWith("#") || name.StartsWith("@") ? name : schema + "." + name;
        }

        // Backquotes, not double quotes: SQLite takes a double-quoted name that matches no column
        // for a string, where SQL Server reports the column as invalid.
        public static string Quote(string identifier)
        {
            return "`" + identifier.Replace("`", "``") + "`";
        }

        /// <summary>Creates the catalog tables in a new database file.</summary>
        public static void CreateStore(SqliteConnection connection)
        {
            Execute(connection, @"
CREATE TABLE IF NOT EXISTS __ss_schemas(schema_id INTEGER PRIMARY KEY, name TEXT COLLATE NOCASE NOT NULL UNIQUE);
CREATE TABLE IF NOT EXISTS __ss_objects(object_id INTEGER PRIMARY KEY AUTOINCREMENT, schema_id INTEGER NOT NULL, name TEXT COLLATE NOCASE NOT NULL,
    type TEXT NOT NULL, parent_object_id INTEGER NOT NULL DEFAULT 0, parent_column_id INTEGER NOT NULL DEFAULT 0,
    create_date TEXT, modify_date TEXT, definition TEXT, is_system_named INTEGER NOT NULL DEFAULT 0);
CREATE INDEX IF NOT EXISTS __ss_objects_name ON __ss_objects(name);
CREATE TABLE IF NOT EXISTS __ss_columns(object_id INTEGER NOT NULL, column_id INTEGER NOT NULL, name TEXT COLLATE NOCASE NOT NULL,
    type TEXT NOT NULL, is_nullable INTEGER NOT NULL, is_identity INTEGER NOT NULL DEFAULT 0, seed INTEGER, increment INTEGER,
    default_object_id INTEGER NOT NULL DEFAULT 0, computed TEXT, is_persisted INTEGER NOT NULL DEFAULT 0, PRIMARY KEY(object_id, column_id));
CREATE TABLE IF NOT EXISTS __ss_indexes(object_id INTEGER NOT NULL, index_id INTEGER NOT NULL, name TEXT COLLATE NOCASE NOT NULL,
    is_unique INTEGER NOT NULL, is_primary_key INTEGER NOT NULL, is_unique_constraint INTEGER NOT NULL, filter TEXT,
    constraint_object_id INTEGER NOT NULL DEFAULT 0, PRIMARY KEY(object_id, index_id));
CREATE TABLE IF NOT EXISTS __ss_index_columns(object_id INTEGER NOT NULL, index_id INTEGER NOT NULL, index_column_id INTEGER NOT NULL,
    column_id INTEGER NOT NULL, key_ordinal INTEGER NOT NULL, is_descending_key INTEGER NOT NULL, is_included_column INTEGER NOT NULL);
CREATE TABLE IF NOT EXISTS __ss_foreign_keys(object_id INTEGER PRIMARY KEY, parent_object_id INTEGER NOT NULL,
    referenced_schema TEXT COLLATE NOCASE NOT NULL, referenced_name TEXT COLLATE NOCASE NOT NULL, delete_action INTEGER NOT NULL, update_action INTEGER NOT NULL);
CREATE TABLE IF NOT EXISTS __ss_foreign_key_columns(constraint_object_id INTEGER NOT NULL, constraint_column_id INTEGER NOT NULL,
    parent_column_id INTEGER NOT NULL, referenced_column TEXT COLLATE NOCASE NOT NULL);
CREATE TABLE IF NOT EXISTS __ss_databases(database_id INTEGER PRIMARY KEY, name TEXT COLLATE NOCASE NOT NULL UNIQUE, create_date TEXT NOT NULL);
INSERT OR IGNORE INTO __ss_databases(database_id, name, create_date) VALUES (1, 'master', '2003-04-08 09:13:36.390'), (2, 'tempdb', '2003-04-08 09:13:36.390'), (3, 'model', '2003-04-08 09:13:36.390'), (4, 'msdb', '2003-04-08 09:13:36.390');
INSERT OR IGNORE INTO __ss_schemas(schema_id, name) VALUES (1, 'dbo'), (2, 'guest'), (3, 'INFORMATION_SCHEMA'), (4, 'sys');");
        }

        static void Execute(SqliteConnection connection, string sql)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>Creates this connection's temporary system views.</summary>
        public void CreateSystemViews()
        {
            foreach (var view in SystemViews)
            {
                string columns = string.Join(", ", view.Columns.Split(',').Select(c => Quote(c.Trim().Split(' ')[0])));
                Execute(_connection, $"CREATE TEMP VIEW IF NOT EXISTS {Quote(view.Schema + "." + view.Name)}({columns}) AS {view.Sql}");
            }
        }

        void Refresh()
        {
            int generation = Volatile.Read(ref _generation);
            if (generation != _seenGeneration)
            {
                _cache.Clear();
                _seenGeneration = generation;
            }
        }

        public int SchemaId(string schema)
        {
            object id = Scalar("SELECT schema_id FROM __ss_schemas WHERE name = @p0", schema);
            return id == null ? 0 : Convert.ToInt32(id);
        }

        public void CreateSchema(string schema)
        {
            if (SchemaId(schema) != 0)
            {
                throw new SqlServerError(2714, $"There is already an object named '{schema}' in the database.");
            }
            Scalar("INSERT INTO __ss_schemas(name) VALUES (@p0)", schema);
            Changed();
        }

        /// <summary>Records a database name; every database of this server lives in the one SQLite file.</summary>
        public bool AddDatabase(string name)
        {
            return Convert.ToInt64(Scalar("INSERT OR IGNORE INTO __ss_databases(name, create_date) VALUES (@p0, @p1) RETURNING 1", name, SqlType.FormatDateTime(System.DateTime.Now)) ?? 0L) == 1;
        }

        public void DropSchema(string schema)
        {
            Scalar("DELETE FROM __ss_schemas WHERE name = @p0", schema);
            Changed();
        }

        /// <summary>Finds a table or view (user, temporary or system) by its possibly partial name.</summary>
        public Table Find(string schema, string name)
        {
            schema = string.IsNullOrEmpty(schema) ? null : schema;
            if (name.StartsWith("#") || name.StartsWith("@"))
            {
                return _tempTables.TryGetValue(name, out Table temp) ? temp : null;
            }
            if (schema != null && (schema.Equals("sys", StringComparison.OrdinalIgnoreCase) || schema.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase)))
            {
                return _systemViews.TryGetValue(schema + "." + name, out Table system) ? system : null;
            }
            Table table = LoadObject(schema ?? "dbo", name, "U", "V");
            if (table == null && schema == null)
            {
                _systemViews.TryGetValue("sys." + name, out table);
            }
            return table;
        }

        public void AddTemp(Table table)
        {
            _tempTables[table.Name] = table;
        }

        public void RemoveTemp(string name)
        {
            _tempTables.Remove(name);
        }

        public IEnumerable<Table> TempTables => _tempTables.Values.ToList();

        /// <summary>Finds a function, procedure or other object with a definition: (type, definition) or null.</summary>
        public CatalogObject FindObject(string schema, string name)
        {
            using (var command = _connection.CreateCommand())
            {
                command.CommandText = "SELECT o.object_id, o.type, o.definition, s.name FROM __ss_objects o JOIN __ss_schemas s ON s.schema_id = o.schema_id WHERE o.name = @p0 AND s.name = @p1 AND o.parent_object_id = 0";
                command.Parameters.AddWithValue("@p0", name);
                command.Parameters.AddWithValue("@p1", schema ?? "dbo");
                using (var reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                    {
                        return null;
                    }
                    return new CatalogObject { ObjectId = reader.GetInt32(0), Type = reader.GetString(1).Trim(), Definition = reader.IsDBNull(2) ? null : reader.GetString(2), Schema = reader.GetString(3), Name = name };
                }
            }
        }

        /// <summary>Whether any object (table, view, constraint, function...) of the schema has this name.</summary>
        public bool ObjectExists(string schema, string name)
        {
            return Scalar("SELECT 1 FROM __ss_objects o JOIN __ss_schemas s ON s.schema_id = o.schema_id WHERE o.name = @p0 AND s.name = @p1", name, schema ?? "dbo") != null;
        }

        /// <summary>Records a module (function, procedure, trigger) with its T-SQL definition.</summary>
        public int AddModule(string schema, string name, string type, string definition, int parent = 0)
        {
            int schemaId = RequireSchema(schema);
            string now = SqlType.FormatDateTime(System.DateTime.Now);
            object id = Scalar("INSERT INTO __ss_objects(schema_id, name, type, parent_object_id, create_date, modify_date, definition) VALUES (@p0, @p1, @p2, @p3, @p4, @p4, @p5) RETURNING object_id",
                schemaId, name, type, parent, now, definition);
            Changed();
            return Convert.ToInt32(id);
        }

        public void DropObject(int objectId)
        {
            Scalar("DELETE FROM __ss_objects WHERE object_id = @p0 OR parent_object_id = @p0", objectId);
            Scalar("DELETE FROM __ss_columns WHERE object_id = @p0", objectId);
            Scalar("DELETE FROM __ss_indexes WHERE object_id = @p0", objectId);
            Scalar("DELETE FROM __ss_index_columns WHERE object_id = @p0", objectId);
            Scalar("DELETE FROM __ss_foreign_key_columns WHERE constraint_object_id IN (SELECT object_id FROM __ss_foreign_keys WHERE parent_object_id = @p0)", objectId);
            Scalar("DELETE FROM __ss_foreign_keys WHERE parent_object_id = @p0", objectId);
            Changed();
        }

        int RequireSchema(string schema)
        {
            int schemaId = SchemaId(schema ?? "dbo");
            if (schemaId == 0)
            {
                throw new SqlServerError(2760, $"The specified schema name \"{schema}\" either does not exist or you do not have permission to use it.");
            }
            return schemaId;
        }

        Table LoadObject(string schema, string name, params string[] types)
        {
            Refresh();
            string key = schema + "." + name;
            if (_cache.TryGetValue(key, out Table cached))
            {
                return cached;
            }
            Table table = null;
            using (var command = _connection.CreateCommand())
            {
                command.CommandText = "SELECT o.object_id, o.type, s.name, o.name, o.definition FROM __ss_objects o JOIN __ss_schemas s ON s.schema_id = o.schema_id WHERE o.name = @p0 AND s.name = @p1 AND o.parent_object_id = 0";
                command.Parameters.AddWithValue("@p0", name);
                command.Parameters.AddWithValue("@p1", schema);
                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read() && types.Contains(reader.GetString(1).Trim()))
                    {
                        table = new Table { ObjectId = reader.GetInt32(0), Type = reader.GetString(1).Trim(), Schema = reader.GetString(2), Name = reader.GetString(3), Definition = reader.IsDBNull(4) ? null : reader.GetString(4) };
                    }
                }
            }
            if (table == null)
            {
                return null;
            }
            Load(table);
            _cache[key] = table;
            return table;
        }

        void Load(Table table)
        {
            var columnNames = new Dictionary<long, string>();
            Query("SELECT c.column_id, c.name, c.type, c.is_nullable, c.is_identity, c.seed, c.increment, c.computed, c.is_persisted, d.name, d.definition FROM __ss_columns c LEFT JOIN __ss_objects d ON d.object_id = c.default_object_id AND c.default_object_id <> 0 WHERE c.object_id = @p0 ORDER BY c.column_id", r =>
            {
                columnNames[r.GetInt64(0)] = r.GetString(1);
                table.Columns.Add(new Column
                {
                    Name = r.GetString(1), Type = SqlType.Parse(r.GetString(2)), Nullable = r.GetInt64(3) != 0, Identity = r.GetInt64(4) != 0,
                    Seed = r.IsDBNull(5) ? 1 : r.GetInt64(5), Increment = r.IsDBNull(6) ? 1 : r.GetInt64(6), Computed = r.IsDBNull(7) ? null : r.GetString(7),
                    Persisted = r.GetInt64(8) != 0, DefaultName = r.IsDBNull(9) ? null : r.GetString(9), Default = r.IsDBNull(10) ? null : r.GetString(10)
                });
            }, table.ObjectId);
            var indexes = new Dictionary<long, Index>();
            Query("SELECT index_id, name, is_unique, is_primary_key, is_unique_constraint, filter FROM __ss_indexes WHERE object_id = @p0 ORDER BY index_id", r =>
            {
                var index = new Index { Name = r.GetString(1), Unique = r.GetInt64(2) != 0, PrimaryKey = r.GetInt64(3) != 0, Constraint = r.GetInt64(3) != 0 || r.GetInt64(4) != 0, Filter = r.IsDBNull(5) ? null : r.GetString(5) };
                indexes[r.GetInt64(0)] = index;
                table.Indexes.Add(index);
            }, table.ObjectId);
            Query("SELECT index_id, column_id, is_descending_key, is_included_column FROM __ss_index_columns WHERE object_id = @p0 ORDER BY index_id, index_column_id", r =>
            {
                var index = indexes[r.GetInt64(0)];
                string column = columnNames[r.GetInt64(1)];
                if (r.GetInt64(3) != 0)
                {
                    index.Included.Add(column);
                }
                else
                {
                    index.Columns.Add(column);
                    index.Descending.Add(r.GetInt64(2) != 0);
                }
            }, table.ObjectId);
            var keys = new Dictionary<long, ForeignKey>();
            Query("SELECT f.object_id, o.name, f.referenced_schema, f.referenced_name, f.delete_action, f.update_action FROM __ss_foreign_keys f JOIN __ss_objects o ON o.object_id = f.object_id WHERE f.parent_object_id = @p0 ORDER BY f.object_id", r =>
            {
                var key = new ForeignKey { Name = r.GetString(1), ReferencedSchema = r.GetString(2), ReferencedTable = r.GetString(3), OnDelete = (int)r.GetInt64(4), OnUpdate = (int)r.GetInt64(5) };
                keys[r.GetInt64(0)] = key;
                table.ForeignKeys.Add(key);
            }, table.ObjectId);
            Query("SELECT k.constraint_object_id, k.parent_column_id, k.referenced_column FROM __ss_foreign_key_columns k JOIN __ss_foreign_keys f ON f.object_id = k.constraint_object_id WHERE f.parent_object_id = @p0 ORDER BY k.constraint_object_id, k.constraint_column_id", r =>
            {
                var key = keys[r.GetInt64(0)];
                key.Columns.Add(columnNames[r.GetInt64(1)]);
                key.ReferencedColumns.Add(r.GetString(2));
            }, table.ObjectId);
            Query("SELECT name, definition FROM __ss_objects WHERE parent_object_id = @p0 AND type = 'C' ORDER BY object_id", r =>
            {
                table.Checks.Add(new Check { Name = r.GetString(0), Expression = r.GetString(1) });
            }, table.ObjectId);
        }

        /// <summary>Writes a table's or view's whole definition, replacing what the catalog held for it.</summary>
        public void Save(Table table)
        {
            int schemaId = RequireSchema(table.Schema);
            string now = SqlType.FormatDateTime(System.DateTime.Now);
            if (table.IsTemp)
            {
                AddTemp(table);
                return;
            }
            if (table.ObjectId == 0)
            {
                if (ObjectExists(table.Schema, table.Name))
                {
                    throw new SqlServerError(2714, $"There is already an object named '{table.Name}' in the database.");
                }
                table.ObjectId = Convert.ToInt32(Scalar("INSERT INTO __ss_objects(schema_id, name, type, create_date, modify_date, definition) VALUES (@p0, @p1, @p2, @p3, @p3, @p4) RETURNING object_id",
                    schemaId, table.Name, table.Type, now, table.Definition));
            }
            else
            {
                Scalar("UPDATE __ss_objects SET modify_date = @p1, definition = @p2 WHERE object_id = @p0", table.ObjectId, now, table.Definition);
                Scalar("DELETE FROM __ss_foreign_key_columns WHERE constraint_object_id IN (SELECT object_id FROM __ss_foreign_keys WHERE parent_object_id = @p0)", table.ObjectId);
                Scalar("DELETE FROM __ss_foreign_keys WHERE parent_object_id = @p0", table.ObjectId);
                Scalar("DELETE FROM __ss_objects WHERE parent_object_id = @p0 AND type IN ('PK', 'UQ', 'F', 'C', 'D')", table.ObjectId);
                Scalar("DELETE FROM __ss_columns WHERE object_id = @p0", table.ObjectId);
                Scalar("DELETE FROM __ss_indexes WHERE object_id = @p0", table.ObjectId);
                Scalar("DELETE FROM __ss_index_columns WHERE object_id = @p0", table.ObjectId);
            }
            for (int i = 0; i < table.Columns.Count; i++)
            {
                Column column = table.Columns[i];
                long defaultId = 0;
                if (column.Default != null)
                {
                    column.DefaultName = column.DefaultName ?? $"DF__{Truncate(table.Name, 9)}__{Truncate(column.Name, 5)}__{(table.ObjectId * 31 + i):X8}";
                    defaultId = Convert.ToInt64(Scalar("INSERT INTO __ss_objects(schema_id, name, type, parent_object_id, parent_column_id, create_date, modify_date, definition) VALUES (@p0, @p1, 'D', @p2, @p3, @p4, @p4, @p5) RETURNING object_id",
                        schemaId, column.DefaultName, table.ObjectId, i + 1, now, column.Default));
                }
                Scalar("INSERT INTO __ss_columns(object_id, column_id, name, type, is_nullable, is_identity, seed, increment, default_object_id, computed, is_persisted) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)",
                    table.ObjectId, i + 1, column.Name, column.Type.ToString(), column.Nullable ? 1 : 0, column.Identity ? 1 : 0, column.Seed, column.Increment, defaultId, column.Computed, column.Persisted ? 1 : 0);
            }
            int nextIndex = 2;
            foreach (Index index in table.Indexes)
            {
                int indexId = index.PrimaryKey ? 1 : nextIndex++;
                long constraintId = 0;
                if (index.Constraint)
                {
                    constraintId = Convert.ToInt64(Scalar("INSERT INTO __ss_objects(schema_id, name, type, parent_object_id, create_date, modify_date) VALUES (@p0, @p1, @p2, @p3, @p4, @p4) RETURNING object_id",
                        schemaId, index.Name, index.PrimaryKey ? "PK" : "UQ", table.ObjectId, now));
                }
                Scalar("INSERT INTO __ss_indexes(object_id, index_id, name, is_unique, is_primary_key, is_unique_constraint, filter, constraint_object_id) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                    table.ObjectId, indexId, index.Name, index.Unique ? 1 : 0, index.PrimaryKey ? 1 : 0, index.Constraint && !index.PrimaryKey ? 1 : 0, index.Filter, constraintId);
                int position = 1;
                for (int k = 0; k < index.Columns.Count; k++)
                {
                    Scalar("INSERT INTO __ss_index_columns(object_id, index_id, index_column_id, column_id, key_ordinal, is_descending_key, is_included_column) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, 0)",
                        table.ObjectId, indexId, position++, table.ColumnId(index.Columns[k]), k + 1, index.Descending[k] ? 1 : 0);
                }
                foreach (string included in index.Included)
                {
                    Scalar("INSERT INTO __ss_index_columns(object_id, index_id, index_column_id, column_id, key_ordinal, is_descending_key, is_included_column) VALUES (@p0, @p1, @p2, @p3, 0, 0, 1)",
                        table.ObjectId, indexId, position++, table.ColumnId(included));
                }
            }
            foreach (ForeignKey key in table.ForeignKeys)
            {
                long keyId = Convert.ToInt64(Scalar("INSERT INTO __ss_objects(schema_id, name, type, parent_object_id, create_date, modify_date) VALUES (@p0, @p1, 'F', @p2, @p3, @p3) RETURNING object_id",
                    schemaId, key.Name, table.ObjectId, now));
                Scalar("INSERT INTO __ss_foreign_keys(object_id, parent_object_id, referenced_schema, referenced_name, delete_action, update_action) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                    keyId, table.ObjectId, key.ReferencedSchema, key.ReferencedTable, key.OnDelete, key.OnUpdate);
                for (int k = 0; k < key.Columns.Count; k++)
                {
                    Scalar("INSERT INTO __ss_foreign_key_columns(constraint_object_id, constraint_column_id, parent_column_id, referenced_column) VALUES (@p0, @p1, @p2, @p3)",
                        keyId, k + 1, table.ColumnId(key.Columns[k]), key.ReferencedColumns[k]);
                }
            }
            foreach (Check check in table.Checks)
            {
                Scalar("INSERT INTO __ss_objects(schema_id, name, type, parent_object_id, create_date, modify_date, definition) VALUES (@p0, @p1, 'C', @p2, @p3, @p3, @p4)",
                    schemaId, check.Name, table.ObjectId, now, check.Expression);
            }
            Changed();
        }

        static string Truncate(string text, int length)
        {
            return text.Length <= length ? text : text.Substring(0, length);
        }

        object Scalar(string sql, params object[] args)
        {
            using (var command = _connection.CreateCommand())
            {
                command.CommandText = sql;
                for (int i = 0; i < args.Length; i++)
                {
                    command.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
                }
                object result = command.ExecuteScalar();
                return result is DBNull ? null : result;
            }
        }

        void Query(string sql, Action<SqliteDataReader> row, params object[] args)
        {
            using (var command = _connection.CreateCommand())
            {
                command.CommandText = sql;
                for (int i = 0; i < args.Length; i++)
                {
                    command.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
                }
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        row(reader);
                    }
                }
            }
        }

        /// <summary>A table or view as SQL Server declares it.</summary>
        public sealed class Table
        {
            public int ObjectId;
            public string Schema = "dbo";
            public string Name;
            public string Type = "U";
            public string Definition;
            public bool IsTemp;
            public bool IsSystem;
            public List<Column> Columns = new List<Column>();
            public List<Index> Indexes = new List<Index>();
            public List<ForeignKey> ForeignKeys = new List<ForeignKey>();
            public List<Check> Checks = new List<Check>();

            public string SqliteName => IsSystem ? Schema + "." + Name : Catalog.SqliteName(Schema, Name);

            public Column Find(string name) => Columns.FirstOrDefault(c => c.Name.Equals(name, StringComparison.OrdinalIgnoreCase));

            public int ColumnId(string name)
            {
                int index = Columns.FindIndex(c => c.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                if (index < 0)
                {
                    throw new SqlServerError(1911, $"Column name '{name}' does not exist in the target table or view.");
                }
                return index + 1;
            }

            public Index PrimaryKey => Indexes.FirstOrDefault(i => i.PrimaryKey);

            public Column IdentityColumn => Columns.FirstOrDefault(c => c.Identity);
        }

        public sealed class Column
        {
            public string Name;
            public SqlType Type;
            public bool Nullable = true;
            public bool Identity;
            public long Seed = 1;
            public long Increment = 1;
            public string DefaultName;
            /// <summary>T-SQL text of the default, e.g. "(getdate())".</summary>
            public string Default;
            /// <summary>T-SQL text of a computed column's expression.</summary>
            public string Computed;
            public bool Persisted;
        }

        public sealed class Index
        {
            public string Name;
            public bool Unique;
            public bool PrimaryKey;
            /// <summary>A PRIMARY KEY or UNIQUE constraint rather than a plain index.</summary>
            public bool Constraint;
            public List<string> Columns = new List<string>();
            public List<bool> Descending = new List<bool>();
            public List<string> Included = new List<string>();
            public string Filter;
        }

        public sealed class ForeignKey
        {
            public string Name;
            public List<string> Columns = new List<string>();
            public string ReferencedSchema = "dbo";
            public string ReferencedTable;
            public List<string> ReferencedColumns = new List<string>();
            /// <summary>0 no action, 1 cascade, 2 set null, 3 set default (sys.foreign_keys codes).</summary>
            public int OnDelete;
            public int OnUpdate;
        }

        public sealed class Check
        {
            public string Name;
            public string Expression;
        }

        public sealed class CatalogObject
        {
            public int ObjectId;
            public string Schema;
            public string Name;
            public string Type;
            public string Definition;
        }

        sealed class SystemView
        {
            public string Schema;
            public string Name;
            public string Columns;
            public string Sql;
        }

        static SystemView View(string name, string columns, string sql)
        {
            int dot = name.IndexOf('.');
            return new SystemView { Schema = name.Substring(0, dot), Name = name.Substring(dot + 1), Columns = columns, Sql = sql };
        }

        const string TypeDesc = "CASE o.type WHEN 'U' THEN 'USER_TABLE' WHEN 'V' THEN 'VIEW' WHEN 'P' THEN 'SQL_STORED_PROCEDURE' WHEN 'FN' THEN 'SQL_SCALAR_FUNCTION' " +
            "WHEN 'IF' THEN 'SQL_INLINE_TABLE_VALUED_FUNCTION' WHEN 'TF' THEN 'SQL_TABLE_VALUED_FUNCTION' WHEN 'TR' THEN 'SQL_TRIGGER' WHEN 'PK' THEN 'PRIMARY_KEY_CONSTRAINT' " +
            "WHEN 'UQ' THEN 'UNIQUE_CONSTRAINT' WHEN 'F' THEN 'FOREIGN_KEY_CONSTRAINT' WHEN 'C' THEN 'CHECK_CONSTRAINT' WHEN 'D' THEN 'DEFAULT_CONSTRAINT' ELSE o.type END";

        const string ObjectColumns = "name sysname, object_id int, principal_id int, schema_id int, parent_object_id int, type char(2), type_desc nvarchar(60), create_date datetime, modify_date datetime, is_ms_shipped bit, is_published bit, is_schema_published bit";

        const string ObjectSelect = "SELECT o.name, o.object_id, NULL, o.schema_id, o.parent_object_id, o.type, " + TypeDesc + ", o.create_date, o.modify_date, 0, 0, 0";

        const string ReferencedId = "(SELECT r.object_id FROM __ss_objects r JOIN __ss_schemas rs ON rs.schema_id = r.schema_id WHERE r.name = f.referenced_name AND rs.name = f.referenced_schema AND r.parent_object_id = 0)";

        const string ColumnSelect = "SELECT c.object_id, c.name, c.column_id, ss_type_prop(c.type, 'system_type_id'), ss_type_prop(c.type, 'system_type_id'), ss_type_prop(c.type, 'max_length'), " +
            "ss_type_prop(c.type, 'precision'), ss_type_prop(c.type, 'scale'), ss_type_prop(c.type, 'collation_name'), c.is_nullable, 0, 0, c.is_identity, c.computed IS NOT NULL, 0, c.default_object_id, 0, 0";

        const string ColumnColumns = "object_id int, name sysname, column_id int, system_type_id tinyint, user_type_id int, max_length smallint, precision tinyint, scale tinyint, collation_name sysname, is_nullable bit, is_ansi_padded bit, is_rowguidcol bit, is_identity bit, is_computed bit, is_filestream bit, default_object_id int, rule_object_id int, is_sparse bit";

        static readonly SystemView[] SystemViews =
        {
            View("sys.schemas", "name sysname, schema_id int, principal_id int", "SELECT name, schema_id, 1 FROM __ss_schemas"),
            View("sys.objects", ObjectColumns, ObjectSelect + " FROM __ss_objects o"),
            View("sys.all_objects", ObjectColumns, ObjectSelect + " FROM __ss_objects o"),
            View("sys.tables", ObjectColumns + ", lob_data_space_id int, max_column_id_used int, uses_ansi_nulls bit, is_replicated bit, has_replication_filter bit, is_memory_optimized bit, temporal_type tinyint",
                ObjectSelect + ", 0, (SELECT max(column_id) FROM __ss_columns c WHERE c.object_id = o.object_id), 1, 0, 0, 0, 0 FROM __ss_objects o WHERE o.type = 'U'"),
            View("sys.views", ObjectColumns, ObjectSelect + " FROM __ss_objects o WHERE o.type = 'V'"),
            View("sys.procedures", ObjectColumns, ObjectSelect + " FROM __ss_objects o WHERE o.type = 'P'"),
            View("sys.triggers", "name sysname, object_id int, parent_class tinyint, parent_id int, type char(2), create_date datetime, modify_date datetime, is_disabled bit",
                "SELECT o.name, o.object_id, 1, o.parent_object_id, o.type, o.create_date, o.modify_date, 0 FROM __ss_objects o WHERE o.type = 'TR'"),
            View("sys.sql_modules", "object_id int, definition nvarchar(max)", "SELECT object_id, definition FROM __ss_objects WHERE type IN ('V', 'P', 'FN', 'IF', 'TF', 'TR')"),
            View("sys.columns", ColumnColumns, ColumnSelect + " FROM __ss_columns c"),
            View("sys.all_columns", ColumnColumns, ColumnSelect + " FROM __ss_columns c"),
            View("sys.computed_columns", ColumnColumns + ", definition nvarchar(max), is_persisted bit", ColumnSelect + ", c.computed, c.is_persisted FROM __ss_columns c WHERE c.computed IS NOT NULL"),
            View("sys.identity_columns", ColumnColumns + ", seed_value sql_variant, increment_value sql_variant, last_value sql_variant",
                ColumnSelect + ", c.seed, c.increment, (SELECT q.seq FROM main.sqlite_sequence q JOIN __ss_objects t ON t.object_id = c.object_id WHERE q.name = ss_sqlite_name(t.schema_id, t.name)) FROM __ss_columns c WHERE c.is_identity = 1"),
            View("sys.types", "name sysname, system_type_id tinyint, user_type_id int, schema_id int, principal_id int, max_length smallint, precision tinyint, scale tinyint, collation_name sysname, is_nullable bit, is_user_defined bit, is_assembly_type bit, default_object_id int, rule_object_id int, is_table_type bit",
                "SELECT ss_type_prop(t.value, 'name'), ss_type_prop(t.value, 'system_type_id'), ss_type_prop(t.value, 'system_type_id'), 4, NULL, ss_type_prop(t.value, 'max_length'), ss_type_prop(t.value, 'precision'), ss_type_prop(t.value, 'scale'), ss_type_prop(t.value, 'collation_name'), 1, 0, 0, 0, 0, 0 " +
                "FROM json_each('[\"bigint\",\"binary(8000)\",\"bit\",\"char(8000)\",\"date\",\"datetime\",\"datetime2\",\"datetimeoffset\",\"decimal(38,38)\",\"float\",\"image\",\"int\",\"money\",\"nchar(4000)\",\"ntext\",\"numeric(38,38)\",\"nvarchar(4000)\",\"real\",\"smalldatetime\",\"smallint\",\"smallmoney\",\"sql_variant\",\"text\",\"time\",\"timestamp\",\"tinyint\",\"uniqueidentifier\",\"varbinary(8000)\",\"varchar(8000)\",\"xml\"]') t"),
            View("sys.indexes", "object_id int, name sysname, index_id int, type tinyint, type_desc nvarchar(60), is_unique bit, data_space_id int, ignore_dup_key bit, is_primary_key bit, is_unique_constraint bit, fill_factor tinyint, is_padded bit, is_disabled bit, is_hypothetical bit, allow_row_locks bit, allow_page_locks bit, has_filter bit, filter_definition nvarchar(max)",
                "SELECT i.object_id, i.name, i.index_id, CASE WHEN i.index_id = 1 THEN 1 ELSE 2 END, CASE WHEN i.index_id = 1 THEN 'CLUSTERED' ELSE 'NONCLUSTERED' END, i.is_unique, 1, 0, i.is_primary_key, i.is_unique_constraint, 0, 0, 0, 0, 1, 1, i.filter IS NOT NULL, i.filter FROM __ss_indexes i " +
                "UNION ALL SELECT o.object_id, NULL, 0, 0, 'HEAP', 0, 1, 0, 0, 0, 0, 0, 0, 0, 1, 1, 0, NULL FROM __ss_objects o WHERE o.type = 'U' AND NOT EXISTS (SELECT 1 FROM __ss_indexes i WHERE i.object_id = o.object_id AND i.index_id = 1)"),
            View("sys.index_columns", "object_id int, index_id int, index_column_id int, column_id int, key_ordinal tinyint, partition_ordinal tinyint, is_descending_key bit, is_included_column bit",
                "SELECT object_id, index_id, index_column_id, column_id, key_ordinal, 0, is_descending_key, is_included_column FROM __ss_index_columns"),
            View("sys.key_constraints", ObjectColumns + ", unique_index_id int, is_system_named bit",
                ObjectSelect + ", (SELECT i.index_id FROM __ss_indexes i WHERE i.constraint_object_id = o.object_id), o.is_system_named FROM __ss_objects o WHERE o.type IN ('PK', 'UQ')"),
            View("sys.foreign_keys", ObjectColumns + ", referenced_object_id int, key_index_id int, is_disabled bit, is_not_for_replication bit, is_not_trusted bit, delete_referential_action tinyint, delete_referential_action_desc nvarchar(60), update_referential_action tinyint, update_referential_action_desc nvarchar(60), is_system_named bit",
                ObjectSelect + ", " + ReferencedId + ", 1, 0, 0, 0, f.delete_action, CASE f.delete_action WHEN 1 THEN 'CASCADE' WHEN 2 THEN 'SET_NULL' WHEN 3 THEN 'SET_DEFAULT' ELSE 'NO_ACTION' END, " +
                "f.update_action, CASE f.update_action WHEN 1 THEN 'CASCADE' WHEN 2 THEN 'SET_NULL' WHEN 3 THEN 'SET_DEFAULT' ELSE 'NO_ACTION' END, o.is_system_named FROM __ss_objects o JOIN __ss_foreign_keys f ON f.object_id = o.object_id"),
            View("sys.foreign_key_columns", "constraint_object_id int, constraint_column_id int, parent_object_id int, parent_column_id int, referenced_object_id int, referenced_column_id int",
                "SELECT k.constraint_object_id, k.constraint_column_id, f.parent_object_id, k.parent_column_id, " + ReferencedId + ", " +
                "(SELECT c.column_id FROM __ss_columns c WHERE c.object_id = " + ReferencedId + " AND c.name = k.referenced_column) FROM __ss_foreign_key_columns k JOIN __ss_foreign_keys f ON f.object_id = k.constraint_object_id"),
            View("sys.default_constraints", ObjectColumns + ", parent_column_id int, definition nvarchar(max), is_system_named bit",
                ObjectSelect + ", o.parent_column_id, o.definition, o.is_system_named FROM __ss_objects o WHERE o.type = 'D'"),
            View("sys.check_constraints", ObjectColumns + ", is_disabled bit, is_not_trusted bit, parent_column_id int, definition nvarchar(max), is_system_named bit",
                ObjectSelect + ", 0, 0, 0, o.definition, o.is_system_named FROM __ss_objects o WHERE o.type = 'C'"),
            View("sys.partitions", "partition_id bigint, object_id int, index_id int, partition_number int, hobt_id bigint, rows bigint, data_compression tinyint",
                "SELECT i.object_id * 100 + i.index_id, i.object_id, i.index_id, 1, i.object_id * 100 + i.index_id, ss_row_count(i.object_id), 0 FROM \"sys.indexes\" i"),
            View("sys.allocation_units", "allocation_unit_id bigint, type tinyint, type_desc nvarchar(60), container_id bigint, data_space_id int, total_pages bigint, used_pages bigint, data_pages bigint",
                "SELECT p.partition_id, 1, 'IN_ROW_DATA', p.partition_id, 1, ss_pages(p.object_id, p.index_id), ss_pages(p.object_id, p.index_id), ss_pages(p.object_id, p.index_id) FROM \"sys.partitions\" p"),
            View("sys.database_files", "file_id int, type tinyint, type_desc nvarchar(60), data_space_id int, name sysname, physical_name nvarchar(260), state tinyint, state_desc nvarchar(60), size int, max_size int, growth int, is_percent_growth bit",
                "SELECT 1, 0, 'ROWS', 1, ss_db_name(), ss_db_file(), 0, 'ONLINE', ss_db_pages(), -1, 8192, 0 UNION ALL SELECT 2, 1, 'LOG', 0, ss_db_name() || '_log', ss_db_file() || '-wal', 0, 'ONLINE', ss_log_pages(), -1, 8192, 0"),
            View("sys.databases", "name sysname, database_id int, source_database_id int, owner_sid varbinary(85), create_date datetime, compatibility_level tinyint, collation_name sysname, user_access tinyint, user_access_desc nvarchar(60), is_read_only bit, is_auto_close_on bit, is_auto_shrink_on bit, state tinyint, state_desc nvarchar(60), is_in_standby bit, snapshot_isolation_state tinyint, is_read_committed_snapshot_on bit, recovery_model tinyint, recovery_model_desc nvarchar(60)",
                "SELECT name, database_id, NULL, NULL, create_date, 150, 'SQL_Latin1_General_CP1_CI_AS', 0, 'MULTI_USER', 0, 0, 0, 0, 'ONLINE', 0, 0, 0, 3, 'SIMPLE' FROM __ss_databases"),
            View("sys.sysdatabases", "name sysname, dbid smallint, sid varbinary(85), mode smallint, status int, crdate datetime, cmptlevel tinyint, filename nvarchar(260)",
                "SELECT name, database_id, NULL, 0, 65536, create_date, compatibility_level, CASE WHEN database_id > 4 THEN ss_db_file() END FROM \"sys.databases\""),
            View("sys.sysobjects", "name sysname, id int, xtype char(2), uid smallint, info smallint, status int, base_schema_ver int, replinfo int, parent_obj int, crdate datetime, ftcatid smallint, schema_ver int, stats_schema_ver int, type char(2), userstat smallint, sysstat smallint, indexdel smallint, refdate datetime, version int, deltrig int, instrig int, updtrig int, seltrig int, category int, cache smallint",
                "SELECT o.name, o.object_id, o.type, o.schema_id, 0, 0, 0, 0, o.parent_object_id, o.create_date, 0, 0, 0, o.type, 0, 0, 0, o.create_date, 0, 0, 0, 0, 0, 0, 0 FROM __ss_objects o"),
            View("sys.syscolumns", "name sysname, id int, xtype tinyint, typestat tinyint, xusertype smallint, length smallint, xprec tinyint, xscale tinyint, colid smallint, isnullable int, iscomputed int, collation sysname",
                "SELECT c.name, c.object_id, ss_type_prop(c.type, 'system_type_id'), 0, ss_type_prop(c.type, 'system_type_id'), ss_type_prop(c.type, 'max_length'), ss_type_prop(c.type, 'precision'), ss_type_prop(c.type, 'scale'), c.column_id, c.is_nullable, c.computed IS NOT NULL, ss_type_prop(c.type, 'collation_name') FROM __ss_columns c"),
            View("INFORMATION_SCHEMA.SCHEMATA", "CATALOG_NAME sysname, SCHEMA_NAME sysname, SCHEMA_OWNER sysname", "SELECT ss_db_name(), name, 'dbo' FROM __ss_schemas"),
            View("INFORMATION_SCHEMA.TABLES", "TABLE_CATALOG sysname, TABLE_SCHEMA sysname, TABLE_NAME sysname, TABLE_TYPE varchar(10)",
                "SELECT ss_db_name(), s.name, o.name, CASE o.type WHEN 'U' THEN 'BASE TABLE' ELSE 'VIEW' END FROM __ss_objects o JOIN __ss_schemas s ON s.schema_id = o.schema_id WHERE o.type IN ('U', 'V')"),
            View("INFORMATION_SCHEMA.VIEWS", "TABLE_CATALOG sysname, TABLE_SCHEMA sysname, TABLE_NAME sysname, VIEW_DEFINITION nvarchar(4000), CHECK_OPTION varchar(7), IS_UPDATABLE varchar(2)",
                "SELECT ss_db_name(), s.name, o.name, o.definition, 'NONE', 'NO' FROM __ss_objects o JOIN __ss_schemas s ON s.schema_id = o.schema_id WHERE o.type = 'V'"),
            View("INFORMATION_SCHEMA.ROUTINES", "ROUTINE_CATALOG sysname, ROUTINE_SCHEMA sysname, ROUTINE_NAME sysname, ROUTINE_TYPE nvarchar(20), ROUTINE_DEFINITION nvarchar(4000), CREATED datetime, LAST_ALTERED datetime",
                "SELECT ss_db_name(), s.name, o.name, CASE o.type WHEN 'P' THEN 'PROCEDURE' ELSE 'FUNCTION' END, o.definition, o.create_date, o.modify_date FROM __ss_objects o JOIN __ss_schemas s ON s.schema_id = o.schema_id WHERE o.type IN ('P', 'FN', 'IF', 'TF')"),
            View("INFORMATION_SCHEMA.COLUMNS", "TABLE_CATALOG sysname, TABLE_SCHEMA sysname, TABLE_NAME sysname, COLUMN_NAME sysname, ORDINAL_POSITION int, COLUMN_DEFAULT nvarchar(4000), IS_NULLABLE varchar(3), DATA_TYPE nvarchar(128), CHARACTER_MAXIMUM_LENGTH int, CHARACTER_OCTET_LENGTH int, NUMERIC_PRECISION tinyint, NUMERIC_PRECISION_RADIX smallint, NUMERIC_SCALE int, DATETIME_PRECISION smallint, CHARACTER_SET_NAME sysname, COLLATION_NAME sysname",
                "SELECT ss_db_name(), s.name, o.name, c.name, c.column_id, d.definition, CASE WHEN c.is_nullable = 1 THEN 'YES' ELSE 'NO' END, ss_type_prop(c.type, 'name'), ss_type_prop(c.type, 'char_length'), ss_type_prop(c.type, 'octet_length'), " +
                "ss_type_prop(c.type, 'numeric_precision'), ss_type_prop(c.type, 'radix'), ss_type_prop(c.type, 'numeric_scale'), ss_type_prop(c.type, 'datetime_precision'), ss_type_prop(c.type, 'charset'), ss_type_prop(c.type, 'collation_name') " +
                "FROM __ss_columns c JOIN __ss_objects o ON o.object_id = c.object_id JOIN __ss_schemas s ON s.schema_id = o.schema_id LEFT JOIN __ss_objects d ON d.object_id = c.default_object_id AND c.default_object_id <> 0"),
            View("INFORMATION_SCHEMA.TABLE_CONSTRAINTS", "CONSTRAINT_CATALOG sysname, CONSTRAINT_SCHEMA sysname, CONSTRAINT_NAME sysname, TABLE_CATALOG sysname, TABLE_SCHEMA sysname, TABLE_NAME sysname, CONSTRAINT_TYPE varchar(11), IS_DEFERRABLE varchar(2), INITIALLY_DEFERRED varchar(2)",
                "SELECT ss_db_name(), s.name, o.name, ss_db_name(), s.name, p.name, CASE o.type WHEN 'PK' THEN 'PRIMARY KEY' WHEN 'UQ' THEN 'UNIQUE' WHEN 'F' THEN 'FOREIGN KEY' ELSE 'CHECK' END, 'NO', 'NO' " +
                "FROM __ss_objects o JOIN __ss_objects p ON p.object_id = o.parent_object_id JOIN __ss_schemas s ON s.schema_id = o.schema_id WHERE o.type IN ('PK', 'UQ', 'F', 'C')"),
            View("INFORMATION_SCHEMA.KEY_COLUMN_USAGE", "CONSTRAINT_CATALOG sysname, CONSTRAINT_SCHEMA sysname, CONSTRAINT_NAME sysname, TABLE_CATALOG sysname, TABLE_SCHEMA sysname, TABLE_NAME sysname, COLUMN_NAME sysname, ORDINAL_POSITION int",
                "SELECT ss_db_name(), s.name, o.name, ss_db_name(), s.name, p.name, c.name, ic.key_ordinal FROM __ss_objects o JOIN __ss_objects p ON p.object_id = o.parent_object_id JOIN __ss_schemas s ON s.schema_id = o.schema_id " +
                "JOIN __ss_indexes i ON i.constraint_object_id = o.object_id JOIN __ss_index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id AND ic.is_included_column = 0 JOIN __ss_columns c ON c.object_id = p.object_id AND c.column_id = ic.column_id " +
                "UNION ALL SELECT ss_db_name(), s.name, o.name, ss_db_name(), s.name, p.name, c.name, k.constraint_column_id FROM __ss_objects o JOIN __ss_objects p ON p.object_id = o.parent_object_id JOIN __ss_schemas s ON s.schema_id = o.schema_id " +
                "JOIN __ss_foreign_key_columns k ON k.constraint_object_id = o.object_id JOIN __ss_columns c ON c.object_id = p.object_id AND c.column_id = k.parent_column_id"),
            View("INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS", "CONSTRAINT_CATALOG sysname, CONSTRAINT_SCHEMA sysname, CONSTRAINT_NAME sysname, UNIQUE_CONSTRAINT_CATALOG sysname, UNIQUE_CONSTRAINT_SCHEMA sysname, UNIQUE_CONSTRAINT_NAME sysname, MATCH_OPTION varchar(7), UPDATE_RULE varchar(11), DELETE_RULE varchar(11)",
                "SELECT ss_db_name(), s.name, o.name, ss_db_name(), f.referenced_schema, (SELECT u.name FROM __ss_objects u WHERE u.parent_object_id = " + ReferencedId + " AND u.type = 'PK'), 'SIMPLE', " +
                "CASE f.update_action WHEN 1 THEN 'CASCADE' WHEN 2 THEN 'SET NULL' WHEN 3 THEN 'SET DEFAULT' ELSE 'NO ACTION' END, CASE f.delete_action WHEN 1 THEN 'CASCADE' WHEN 2 THEN 'SET NULL' WHEN 3 THEN 'SET DEFAULT' ELSE 'NO ACTION' END " +
                "FROM __ss_objects o JOIN __ss_foreign_keys f ON f.object_id = o.object_id JOIN __ss_schemas s ON s.schema_id = o.schema_id"),
        };
    }
}
