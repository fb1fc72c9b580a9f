// SQL Server stand-in: carries out T-SQL DDL (CREATE/ALTER/DROP TABLE, INDEX, VIEW, SCHEMA, FUNCTION, PROCEDURE,
// TRUNCATE) on the catalog and on the SQLite tables. Identity columns become SQLite rowid aliases (AUTOINCREMENT);
// keys and unique constraints become unique indexes; a table's SQLite definition is always written from the catalog.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServer
{
    public sealed class SchemaBuilder
    {
        readonly SqliteConnection _connection;
        readonly Catalog _catalog;
        readonly Func<Translator> _translator;

        public SchemaBuilder(SqliteConnection connection, Catalog catalog, Func<Translator> translator)
        {
            _connection = connection;
            _catalog = catalog;
            _translator = translator;
        }

        static string Q(string identifier) => Catalog.Quote(identifier);

        void Execute(string sql)
        {
            using (var command = _connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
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
                return command.ExecuteScalar();
            }
        }

        Catalog.Table RequireTable(SchemaObjectName name)
        {
            Catalog.Table table = _catalog.Find(name.SchemaIdentifier?.Value, name.BaseIdentifier.Value);
            if (table == null || table.Type != "U")
            {
                throw new SqlServerError(4902, $"Cannot find the object \"{Translator.Script(name)}\" because it does not exist or you do not have permissions.");
            }
            return table;
        }

        /// <summary>SQLite's AUTOINCREMENT counters of the table's database (temporary tables have their own).</summary>
        static string Sequence(Catalog.Table table)
        {
            return table.IsTemp ? "temp.sqlite_sequence" : "main.sqlite_sequence";
        }

        static string Hex(string text)
        {
            return ((uint)text.GetHashCode()).ToString("X8", CultureInfo.InvariantCulture);
        }

        // ----- tables -----

        public void CreateTable(CreateTableStatement statement)
        {
            string name = statement.SchemaObjectName.BaseIdentifier.Value;
            var table = new Catalog.Table
            {
                Schema = statement.SchemaObjectName.SchemaIdentifier?.Value ?? "dbo",
                Name = name,
                IsTemp = name.StartsWith("#"),
            };
            CreateTable(table, statement.Definition);
        }

        public void CreateTable(Catalog.Table table, TableDefinition definition)
        {
            if (table.IsTemp && _catalog.Find(null, table.Name) != null)
            {
                throw new SqlServerError(2714, $"There is already an object named '{table.Name}' in the database.");
            }
            foreach (ColumnDefinition column in definition.ColumnDefinitions)
            {
                AddColumn(table, column);
            }
            foreach (ConstraintDefinition constraint in definition.TableConstraints)
            {
                AddConstraint(table, constraint, null);
            }
            foreach (IndexDefinition index in definition.Indexes)
            {
                table.Indexes.Add(new Catalog.Index
                {
                    Name = index.Name.Value, Unique = index.Unique,
                    Columns = index.Columns.Select(c => c.Column.MultiPartIdentifier.Identifiers.Last().Value).ToList(),
                    Descending = index.Columns.Select(c => c.SortOrder == SortOrder.Descending).ToList(),
                });
            }
            if (table.Columns.Count(c => c.Identity) > 1)
            {
                throw new SqlServerError(2744, $"Multiple identity columns specified for table '{table.Name}'. Only one identity column per table is allowed.");
            }
            _catalog.Save(table);
            Execute(CreateSql(table));
            foreach (Catalog.Index index in table.Indexes)
            {
                Execute(IndexSql(table, index));
            }
            Catalog.Column identity = table.IdentityColumn;
            if (identity != null && identity.Seed != 1)
            {
                Scalar("INSERT INTO " + Sequence(table) + "(name, seq) VALUES (@p0, @p1)", table.SqliteName, identity.Seed - 1);
            }
        }

        void AddColumn(Catalog.Table table, ColumnDefinition definition)
        {
            var column = new Catalog.Column { Name = definition.ColumnIdentifier.Value };
            if (table.Find(column.Name) != null)
            {
                throw new SqlServerError(2705, $"Column names in each table must be unique. Column name '{column.Name}' in table '{table.Name}' is specified more than once.");
            }
            if (definition.ComputedColumnExpression != null)
            {
                column.Computed = "(" + Translator.Script(definition.ComputedColumnExpression) + ")";
                column.Persisted = definition.IsPersisted;
                _translator().Expression(definition.ComputedColumnExpression, out SqlType computedType);
                if (computedType == null && definition.ComputedColumnExpression is ColumnReferenceExpression reference)
                {
                    // A column that stands for another column of the table has that column's type.
                    computedType = table.Find(reference.MultiPartIdentifier.Identifiers.Last().Value)?.Type;
                }
                column.Type = computedType ?? SqlType.NVarCharMax;
            }
            else
            {
                column.Type = SqlType.From(definition.DataType);
            }
            if (definition.IdentityOptions != null)
            {
                column.Identity = true;
                column.Nullable = false;
                column.Seed = definition.IdentityOptions.IdentitySeed == null ? 1 : long.Parse(Translator.Script(definition.IdentityOptions.IdentitySeed), CultureInfo.InvariantCulture);
                column.Increment = definition.IdentityOptions.IdentityIncrement == null ? 1 : long.Parse(Translator.Script(definition.IdentityOptions.IdentityIncrement), CultureInfo.InvariantCulture);
            }
            if (definition.DefaultConstraint != null)
            {
                column.Default = "(" + Translator.Script(definition.DefaultConstraint.Expression) + ")";
                column.DefaultName = definition.DefaultConstraint.ConstraintIdentifier?.Value;
            }
            table.Columns.Add(column);
            foreach (ConstraintDefinition constraint in definition.Constraints)
            {
                if (constraint is NullableConstraintDefinition nullable)
                {
                    column.Nullable = nullable.Nullable && !column.Identity;
                }
                else
                {
                    AddConstraint(table, constraint, column);
                }
            }
            if (definition.Index != null)
            {
                table.Indexes.Add(new Catalog.Index { Name = definition.Index.Name.Value, Unique = definition.Index.Unique, Columns = { column.Name }, Descending = { false } });
            }
        }

        void AddConstraint(Catalog.Table table, ConstraintDefinition constraint, Catalog.Column column)
        {
            string name = constraint.ConstraintIdentifier?.Value;
            if (name != null && (_catalog.ObjectExists(table.Schema, name) || table.Indexes.Any(i => i.Constraint && i.Name.Equals(name, StringComparison.OrdinalIgnoreCase)) || table.ForeignKeys.Any(f => f.Name.Equals(name, StringComparison.OrdinalIgnoreCase))))
            {
                throw new SqlServerError(2714, $"There is already an object named '{name}' in the database.");
            }
            switch (constraint)
            {
                case UniqueConstraintDefinition unique:
                {
                    var index = new Catalog.Index { Unique = true, PrimaryKey = unique.IsPrimaryKey, Constraint = true };
                    if (unique.Columns.Count == 0)
                    {
                        index.Columns.Add(column.Name);
                        index.Descending.Add(false);
                    }
                    foreach (ColumnWithSortOrder key in unique.Columns)
                    {
                        index.Columns.Add(table.Find(key.Column.MultiPartIdentifier.Identifiers.Last().Value)?.Name ?? throw new SqlServerError(1911, $"Column name '{key.Column.MultiPartIdentifier.Identifiers.Last().Value}' does not exist in the target table or view."));
                        index.Descending.Add(key.SortOrder == SortOrder.Descending);
                    }
                    if (index.PrimaryKey)
                    {
                        if (table.PrimaryKey != null)
                        {
                            throw new SqlServerError(1779, $"Table '{table.Name}' already has a primary key defined on it.");
                        }
                        foreach (string key in index.Columns)
                        {
                            table.Find(key).Nullable = false;
                        }
                    }
                    index.Name = name ?? (index.PrimaryKey ? "PK__" : "UQ__") + Trim(table.Name, 8) + "__" + Hex(table.Name + string.Join(",", index.Columns));
                    table.Indexes.Add(index);
                    break;
                }
                case ForeignKeyConstraintDefinition foreignKey:
                {
                    var key = new Catalog.ForeignKey
                    {
                        ReferencedSchema = foreignKey.ReferenceTableName.SchemaIdentifier?.Value ?? "dbo",
                        ReferencedTable = foreignKey.ReferenceTableName.BaseIdentifier.Value,
                        OnDelete = Action(foreignKey.DeleteAction),
                        OnUpdate = Action(foreignKey.UpdateAction),
                    };
                    key.Columns.AddRange(foreignKey.Columns.Count == 0 ? new List<string> { column.Name } : foreignKey.Columns.Select(c => c.Value));
                    key.ReferencedColumns.AddRange(foreignKey.ReferencedTableColumns.Select(c => c.Value));
                    if (key.ReferencedColumns.Count == 0)
                    {
                        Catalog.Table referenced = key.ReferencedTable.Equals(table.Name, StringComparison.OrdinalIgnoreCase) ? table : _catalog.Find(key.ReferencedSchema, key.ReferencedTable);
                        key.ReferencedColumns.AddRange(referenced?.PrimaryKey?.Columns ?? throw new SqlServerError(1776, $"There are no primary or candidate keys in the referenced table '{key.ReferencedTable}' that match the referencing column list in the foreign key."));
                    }
                    key.Name = name ?? "FK__" + Trim(table.Name, 8) + "__" + Trim(key.Columns[0], 8) + "__" + Hex(table.Name + key.ReferencedTable + string.Join(",", key.Columns));
                    table.ForeignKeys.Add(key);
                    break;
                }
                case CheckConstraintDefinition check:
                    table.Checks.Add(new Catalog.Check { Name = name ?? "CK__" + Trim(table.Name, 8) + "__" + Hex(Translator.Script(check.CheckCondition)), Expression = "(" + Translator.Script(check.CheckCondition) + ")" });
                    break;
                case DefaultConstraintDefinition defaultConstraint:
                {
                    Catalog.Column target = column ?? table.Find(defaultConstraint.Column.Value) ?? throw new SqlServerError(1911, $"Column name '{defaultConstraint.Column.Value}' does not exist in the target table or view.");
                    if (target.Default != null && column == null)
                    {
                        throw new SqlServerError(1781, "Column already has a DEFAULT bound to it.");
                    }
                    target.Default = "(" + Translator.Script(defaultConstraint.Expression) + ")";
                    target.DefaultName = name;
                    break;
                }
                default:
                    throw Translator.NotSupported(constraint);
            }
        }

        static string Trim(string text, int length) => text.Length <= length ? text : text.Substring(0, length);

        static int Action(DeleteUpdateAction action)
        {
            switch (action)
            {
                case DeleteUpdateAction.Cascade: return 1;
                case DeleteUpdateAction.SetNull: return 2;
                case DeleteUpdateAction.SetDefault: return 3;
                default: return 0;
            }
        }

        static string ActionSql(int action)
        {
            return action == 1 ? "CASCADE" : action == 2 ? "SET NULL" : action == 3 ? "SET DEFAULT" : "NO ACTION";
        }

        /// <summary>The SQLite CREATE TABLE for a table as the catalog declares it.</summary>
        string CreateSql(Catalog.Table table)
        {
            Translator translator = _translator();
            var parts = new List<string>();
            foreach (Catalog.Column column in table.Columns)
            {
                var sql = new StringBuilder(Q(column.Name));
                if (column.Identity)
                {
                    sql.Append(" INTEGER PRIMARY KEY AUTOINCREMENT");
                    parts.Add(sql.ToString());
                    continue;
                }
                sql.Append(' ').Append(column.Type.StorageType);
                if (column.Type.IsText || column.Type.Name == "uniqueidentifier")
                {
                    sql.Append(" COLLATE ").Append(SqlFunctions.Collation);
                }
                if (column.Computed != null)
                {
                    var parser = new TSql160Parser(true);
                    ScalarExpression expression = parser.ParseExpression(new StringReader(column.Computed), out IList<ParseError> errors);
                    sql.Append(" GENERATED ALWAYS AS (").Append(translator.Expression(expression, out _)).Append(") VIRTUAL");
                    parts.Add(sql.ToString());
                    continue;
                }
                if (!column.Nullable)
                {
                    sql.Append(" NOT NULL");
                }
                if (column.Default != null)
                {
                    sql.Append(" DEFAULT (").Append(translator.DefaultSql(column)).Append(')');
                }
                if ((column.Type.IsText || column.Type.IsBinary) && column.Type.Length > 0 && column.Type.Name != "timestamp")
                {
                    sql.Append(" CONSTRAINT ").Append(Q("__length_" + column.Name)).Append(" CHECK (length(").Append(Q(column.Name)).Append(") <= ").Append(column.Type.Length).Append(')');
                }
                parts.Add(sql.ToString());
            }
            foreach (Catalog.ForeignKey key in table.ForeignKeys)
            {
                parts.Add("CONSTRAINT " + Q(key.Name) + " FOREIGN KEY (" + string.Join(", ", key.Columns.Select(Q)) + ") REFERENCES " + Q(Catalog.SqliteName(key.ReferencedSchema, key.ReferencedTable)) +
                    " (" + string.Join(", ", key.ReferencedColumns.Select(Q)) + ") ON DELETE " + ActionSql(key.OnDelete) + " ON UPDATE " + ActionSql(key.OnUpdate));
            }
            var checkParser = new TSql160Parser(true);
            foreach (Catalog.Check check in table.Checks)
            {
                BooleanExpression condition = checkParser.ParseBooleanExpression(new StringReader(check.Expression), out IList<ParseError> errors);
                parts.Add("CONSTRAINT " + Q(check.Name) + " CHECK (" + translator.Predicate(condition) + ")");
            }
            return "CREATE " + (table.IsTemp ? "TEMP " : "") + "TABLE " + Q(table.SqliteName) + " (" + string.Join(", ", parts) + ")";
        }

        static string IndexName(Catalog.Table table, Catalog.Index index)
        {
            return table.SqliteName + "." + index.Name;
        }

        string IndexSql(Catalog.Table table, Catalog.Index index)
        {
            string where = "";
            if (index.Filter != null)
            {
                var parser = new TSql160Parser(true);
                where = " WHERE " + _translator().Predicate(parser.ParseBooleanExpression(new StringReader(index.Filter), out _));
            }
            return "CREATE " + (index.Unique ? "UNIQUE " : "") + "INDEX " + (table.IsTemp ? "temp." : "") + Q(IndexName(table, index)) + " ON " + Q(table.SqliteName) +
                " (" + string.Join(", ", index.Columns.Select((c, i) => Q(c) + (index.Descending[i] ? " DESC" : ""))) + ")" + where;
        }

        /// <summary>Writes the table's SQLite definition anew from the catalog, for changes that leave the stored rows
        /// as they are (constraints, defaults, nullability, declared types): SQLite's documented writable_schema way.</summary>
        void Rewrite(Catalog.Table table)
        {
            string sql = CreateSql(table);
            string check = CreateSql(new Catalog.Table { Schema = "dbo", Name = "__ss_check", IsTemp = true, Columns = table.Columns.Select(c => new Catalog.Column { Name = c.Name, Type = c.Type, Nullable = c.Nullable, Default = c.Default, Computed = c.Computed }).ToList(), ForeignKeys = table.ForeignKeys, Checks = table.Checks });
            Execute(check);
            Execute("DROP TABLE temp.\"__ss_check\"");
            string schemaTable = table.IsTemp ? "temp.sqlite_master" : "sqlite_master";
            long version = Convert.ToInt64(Scalar("PRAGMA " + (table.IsTemp ? "temp." : "") + "schema_version"));
            Execute("PRAGMA writable_schema = ON");
            try
            {
                Scalar("UPDATE " + schemaTable + " SET sql = @p0 WHERE type = 'table' AND name = @p1", sql.Replace("CREATE TEMP TABLE", "CREATE TABLE"), table.SqliteName);
                Execute("PRAGMA " + (table.IsTemp ? "temp." : "") + "schema_version = " + (version + 1));
            }
            finally
            {
                Execute("PRAGMA writable_schema = OFF");
            }
        }

        public void AlterTableAdd(AlterTableAddTableElementStatement statement)
        {
            Catalog.Table table = RequireTable(statement.SchemaObjectName);
            bool rows = Scalar("SELECT 1 FROM " + Q(table.SqliteName) + " LIMIT 1") != null;
            foreach (ColumnDefinition definition in statement.Definition.ColumnDefinitions)
            {
                AddColumn(table, definition);
                Catalog.Column column = table.Columns.Last();
                if (column.Identity)
                {
                    throw new SqlServerError(102, "The SQL Server stand-in cannot add an identity column to an existing table.");
                }
                if (!column.Nullable && column.Default == null && column.Computed == null && rows)
                {
                    throw new SqlServerError(4901, $"ALTER TABLE only allows columns to be added that can contain nulls, or have a DEFAULT definition specified, or the column being added is an identity or timestamp column, or alternatively if none of the previous conditions are satisfied the table must be empty to allow addition of this column. Column '{column.Name}' cannot be added to non-empty table '{table.Name}' because it does not satisfy these conditions.");
                }
                if (column.Computed != null)
                {
                    var parser = new TSql160Parser(true);
                    string expression = _translator().Expression(parser.ParseExpression(new StringReader(column.Computed), out _), out _);
                    Execute("ALTER TABLE " + Q(table.SqliteName) + " ADD COLUMN " + Q(column.Name) + " " + column.Type.StorageType + " GENERATED ALWAYS AS (" + expression + ") VIRTUAL");
                    continue;
                }
                Execute("ALTER TABLE " + Q(table.SqliteName) + " ADD COLUMN " + Q(column.Name) + " " + column.Type.StorageType + (column.Type.IsText || column.Type.Name == "uniqueidentifier" ? " COLLATE " + SqlFunctions.Collation : ""));
                if (column.Default != null && (!column.Nullable || definition.DefaultConstraint.WithValues))
                {
                    Execute("UPDATE " + Q(table.SqliteName) + " SET " + Q(column.Name) + " = " + _translator().DefaultSql(column));
                }
            }
            foreach (ConstraintDefinition constraint in statement.Definition.TableConstraints)
            {
                AddConstraint(table, constraint, null);
            }
            _catalog.Save(table);
            Rewrite(table);
            foreach (Catalog.Index index in table.Indexes)
            {
                if (Scalar("SELECT 1 FROM sqlite_master WHERE type = 'index' AND name = @p0", IndexName(table, index)) == null)
                {
                    Execute(IndexSql(table, index));
                }
            }
            if (statement.ExistingRowsCheckEnforcement != ConstraintEnforcement.NoCheck && statement.Definition.TableConstraints.Any(c => c is ForeignKeyConstraintDefinition))
            {
                if (Scalar("SELECT 1 FROM pragma_foreign_key_check(@p0) LIMIT 1", table.SqliteName) != null)
                {
                    throw new SqlServerError(547, $"The ALTER TABLE statement conflicted with the FOREIGN KEY constraint. The conflict occurred in database, table \"{table.Schema}.{table.Name}\".");
                }
            }
        }

        public void AlterTableDrop(AlterTableDropTableElementStatement statement)
        {
            Catalog.Table table = RequireTable(statement.SchemaObjectName);
            foreach (AlterTableDropTableElement element in statement.AlterTableDropTableElements)
            {
                string name = element.Name.Value;
                if (element.TableElementType == TableElementType.Column)
                {
                    Catalog.Column column = table.Find(name);
                    if (column == null)
                    {
                        if (element.IsIfExists) continue;
                        throw new SqlServerError(4924, $"ALTER TABLE DROP COLUMN failed because column '{name}' does not exist in table '{table.Name}'.");
                    }
                    string dependent = column.Default != null ? column.DefaultName
                        : table.Indexes.FirstOrDefault(i => i.Columns.Concat(i.Included).Any(c => c.Equals(name, StringComparison.OrdinalIgnoreCase)))?.Name
                        ?? table.ForeignKeys.FirstOrDefault(f => f.Columns.Any(c => c.Equals(name, StringComparison.OrdinalIgnoreCase)))?.Name;
                    if (dependent != null)
                    {
                        throw new SqlServerError(5074, $"The object '{dependent}' is dependent on column '{name}'.");
                    }
                    table.Columns.Remove(column);
                    Execute("ALTER TABLE " + Q(table.SqliteName) + " DROP COLUMN " + Q(column.Name));
                    continue;
                }
                Catalog.Index index = table.Indexes.FirstOrDefault(i => i.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                Catalog.ForeignKey key = table.ForeignKeys.FirstOrDefault(f => f.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                Catalog.Check check = table.Checks.FirstOrDefault(c => c.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                Catalog.Column withDefault = table.Columns.FirstOrDefault(c => c.DefaultName != null && c.DefaultName.Equals(name, StringComparison.OrdinalIgnoreCase));
                if (index != null && (index.Constraint || element.TableElementType == TableElementType.Index))
                {
                    table.Indexes.Remove(index);
                    Execute("DROP INDEX " + (table.IsTemp ? "temp." : "") + Q(IndexName(table, index)));
                }
                else if (key != null)
                {
                    table.ForeignKeys.Remove(key);
                }
                else if (check != null)
                {
                    table.Checks.Remove(check);
                }
                else if (withDefault != null)
                {
                    withDefault.Default = null;
                    withDefault.DefaultName = null;
                }
                else if (!element.IsIfExists)
                {
                    throw new SqlServerError(3728, $"'{name}' is not a constraint.");
                }
            }
            _catalog.Save(table);
            Rewrite(table);
        }

        public void AlterColumn(AlterTableAlterColumnStatement statement)
        {
            Catalog.Table table = RequireTable(statement.SchemaObjectName);
            Catalog.Column column = table.Find(statement.ColumnIdentifier.Value) ?? throw new SqlServerError(4924, $"ALTER TABLE ALTER COLUMN failed because column '{statement.ColumnIdentifier.Value}' does not exist in table '{table.Name}'.");
            if (statement.DataType == null)
            {
                throw Translator.NotSupported(statement);
            }
            column.Type = SqlType.From(statement.DataType);
            if (statement.AlterTableAlterColumnOption == AlterTableAlterColumnOption.NotNull)
            {
                if (Scalar("SELECT 1 FROM " + Q(table.SqliteName) + " WHERE " + Q(column.Name) + " IS NULL LIMIT 1") != null)
                {
                    throw new SqlServerError(515, $"Cannot insert the value NULL into column '{column.Name}', table '{table.Name}'; column does not allow nulls. UPDATE fails.");
                }
                column.Nullable = false;
            }
            else
            {
                column.Nullable = true;
            }
            _catalog.Save(table);
            Rewrite(table);
        }

        public void DropTable(DropTableStatement statement)
        {
            foreach (SchemaObjectName name in statement.Objects)
            {
                Catalog.Table table = _catalog.Find(name.SchemaIdentifier?.Value, name.BaseIdentifier.Value);
                if (table == null || table.Type != "U")
                {
                    if (statement.IsIfExists) continue;
                    throw new SqlServerError(3701, $"Cannot drop the table '{Translator.Script(name)}', because it does not exist or you do not have permission.");
                }
                DropTable(table);
            }
        }

        public void DropTable(Catalog.Table table)
        {
            if (!table.IsTemp)
            {
                object referencing = Scalar("SELECT o.name FROM __ss_foreign_keys f JOIN __ss_objects o ON o.object_id = f.object_id WHERE f.referenced_name = @p0 AND f.referenced_schema = @p1 AND f.parent_object_id <> @p2 LIMIT 1",
                    table.Name, table.Schema, table.ObjectId);
                if (referencing != null)
                {
                    throw new SqlServerError(3726, $"Could not drop object '{table.Schema}.{table.Name}' because it is referenced by a FOREIGN KEY constraint.");
                }
                _catalog.DropObject(table.ObjectId);
            }
            else
            {
                _catalog.RemoveTemp(table.Name);
            }
            Execute("DROP TABLE " + (table.IsTemp ? "temp." : "") + Q(table.SqliteName));
            if (table.IdentityColumn != null)
            {
                Scalar("DELETE FROM " + Sequence(table) + " WHERE name = @p0", table.SqliteName);
            }
        }

        public void Truncate(TruncateTableStatement statement)
        {
            Catalog.Table table = RequireTable(statement.TableName);
            Execute("DELETE FROM " + Q(table.SqliteName));
            Catalog.Column identity = table.IdentityColumn;
            if (identity != null)
            {
                Scalar("UPDATE " + Sequence(table) + " SET seq = @p1 WHERE name = @p0", table.SqliteName, identity.Seed - 1);
            }
        }

        /// <summary>DBCC CHECKIDENT(table, RESEED, value).</summary>
        public void Reseed(string tableName, long? value)
        {
            var parser = new TSql160Parser(true);
            SchemaObjectName name = parser.ParseSchemaObjectName(new StringReader(tableName), out _);
            Catalog.Table table = RequireTable(name);
            Catalog.Column identity = table.IdentityColumn ?? throw new SqlServerError(7997, $"'{table.Name}' does not contain an identity column.");
            long seq = value ?? Convert.ToInt64(Scalar("SELECT ifnull(max(" + Q(identity.Name) + "), @p0) FROM " + Q(table.SqliteName), identity.Seed - 1));
            if (Scalar("SELECT 1 FROM " + Sequence(table) + " WHERE name = @p0", table.SqliteName) == null)
            {
                Scalar("INSERT INTO " + Sequence(table) + "(name, seq) VALUES (@p0, @p1)", table.SqliteName, seq);
            }
            else
            {
                Scalar("UPDATE " + Sequence(table) + " SET seq = @p1 WHERE name = @p0", table.SqliteName, seq);
            }
        }

        /// <summary>Creates a table for SELECT ... INTO from the query's result columns.</summary>
        public Catalog.Table CreateFromColumns(SchemaObjectName name, IList<ResultColumn> columns)
        {
            var table = new Catalog.Table { Schema = name.SchemaIdentifier?.Value ?? "dbo", Name = name.BaseIdentifier.Value, IsTemp = name.BaseIdentifier.Value.StartsWith("#") };
            foreach (ResultColumn column in columns)
            {
                table.Columns.Add(new Catalog.Column
                {
                    Name = column.Name,
                    Type = column.Type == null || column.Type.Name == "unknown" ? SqlType.NVarCharMax : column.Type,
                    Nullable = column.Column?.Nullable ?? true,
                    Identity = column.Column?.Identity ?? false,
                    Seed = column.Column?.Seed ?? 1,
                });
            }
            if (table.IsTemp && _catalog.Find(null, table.Name) != null || !table.IsTemp && _catalog.ObjectExists(table.Schema, table.Name))
            {
                throw new SqlServerError(2714, $"There is already an object named '{table.Name}' in the database.");
            }
            _catalog.Save(table);
            Execute(CreateSql(table));
            return table;
        }

        // ----- indexes -----

        public void CreateIndex(CreateIndexStatement statement)
        {
            Catalog.Table table = RequireTable(statement.OnName);
            string name = statement.Name.Value;
            if (table.Indexes.Any(i => i.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new SqlServerError(1913, $"The operation failed because an index or statistics with name '{name}' already exists on table '{table.Schema}.{table.Name}'.");
            }
            var index = new Catalog.Index
            {
                Name = name, Unique = statement.Unique,
                Columns = statement.Columns.Select(c => table.Find(c.Column.MultiPartIdentifier.Identifiers.Last().Value)?.Name ?? throw new SqlServerError(1911, $"Column name '{c.Column.MultiPartIdentifier.Identifiers.Last().Value}' does not exist in the target table or view.")).ToList(),
                Descending = statement.Columns.Select(c => c.SortOrder == SortOrder.Descending).ToList(),
                Included = statement.IncludeColumns.Select(c => c.MultiPartIdentifier.Identifiers.Last().Value).ToList(),
                Filter = statement.FilterPredicate == null ? null : "(" + Translator.Script(statement.FilterPredicate) + ")",
            };
            table.Indexes.Add(index);
            _catalog.Save(table);
            try
            {
                Execute(IndexSql(table, index));
            }
            catch (SqliteException ex) when (ex.SqliteErrorCode == 19)
            {
                throw new SqlServerError(1505, $"The CREATE UNIQUE INDEX statement terminated because a duplicate key was found for the object name '{table.Schema}.{table.Name}' and the index name '{name}'.");
            }
        }

        public void DropIndex(DropIndexStatement statement)
        {
            foreach (DropIndexClauseBase clauseBase in statement.DropIndexClauses)
            {
                Catalog.Table table;
                string name;
                if (clauseBase is DropIndexClause clause)
                {
                    table = _catalog.Find(clause.Object.SchemaIdentifier?.Value, clause.Object.BaseIdentifier.Value);
                    name = clause.Index.Value;
                }
                else if (clauseBase is BackwardsCompatibleDropIndexClause old)
                {
                    table = _catalog.Find(old.Index.SchemaIdentifier?.Value, old.Index.BaseIdentifier.Value);
                    name = old.Index.ChildIdentifier?.Value;
                }
                else
                {
                    throw Translator.NotSupported(clauseBase);
                }
                Catalog.Index index = table?.Indexes.FirstOrDefault(i => i.Name.Equals(name, StringComparison.OrdinalIgnoreCase) && !i.Constraint);
                if (index == null)
                {
                    if (statement.IsIfExists) continue;
                    throw new SqlServerError(3701, $"Cannot drop the index '{name}', because it does not exist or you do not have permission.");
                }
                table.Indexes.Remove(index);
                _catalog.Save(table);
                Execute("DROP INDEX " + (table.IsTemp ? "temp." : "") + Q(IndexName(table, index)));
            }
        }

        // ----- views and modules -----

        public void CreateView(ViewStatementBody statement, bool alter)
        {
            string schema = statement.SchemaObjectName.SchemaIdentifier?.Value ?? "dbo";
            string name = statement.SchemaObjectName.BaseIdentifier.Value;
            Catalog.Table existing = _catalog.Find(schema, name);
            if (existing != null && existing.Type == "V" && alter)
            {
                DropView(existing);
            }
            else if (alter && !(statement is CreateOrAlterViewStatement))
            {
                throw new SqlServerError(208, $"Invalid object name '{name}'.");
            }
            else if (existing != null)
            {
                throw new SqlServerError(2714, $"There is already an object named '{name}' in the database.");
            }
            Translator translator = _translator();
            string sql = translator.Select(statement.SelectStatement, out var columns);
            if (translator.Parameters.Count > 0)
            {
                throw new SqlServerError(4104, "Views cannot use variables.");
            }
            string[] names = statement.Columns.Count > 0 ? statement.Columns.Select(c => c.Value).ToArray() : null;
            var view = new Catalog.Table { Schema = schema, Name = name, Type = "V", Definition = Translator.Script(statement).Replace("ALTER VIEW", "CREATE VIEW") };
            bool known = !columns.Any(c => c.UnknownStar);
            if (known)
            {
                for (int i = 0; i < columns.Count; i++)
                {
                    if (columns[i].Hidden) continue;
                    string columnName = names != null && i < names.Length ? names[i] : columns[i].Name;
                    if (string.IsNullOrEmpty(columnName))
                    {
                        throw new SqlServerError(4511, $"Create View or Function failed because no column name was specified for column {i + 1}.");
                    }
                    view.Columns.Add(new Catalog.Column { Name = columnName, Type = columns[i].Type ?? new SqlType("unknown"), Nullable = columns[i].Column?.Nullable ?? true });
                }
            }
            string columnList = known ? "(" + string.Join(", ", view.Columns.Select(c => Q(c.Name))) + ")" : "";
            Execute("CREATE VIEW " + Q(Catalog.SqliteName(schema, name)) + columnList + " AS " + sql);
            if (!known)
            {
                using (var command = _connection.CreateCommand())
                {
                    command.CommandText = "SELECT * FROM " + Q(Catalog.SqliteName(schema, name)) + " LIMIT 0";
                    using (var reader = command.ExecuteReader())
                    {
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            view.Columns.Add(new Catalog.Column { Name = reader.GetName(i), Type = new SqlType("unknown") });
                        }
                    }
                }
            }
            _catalog.Save(view);
        }

        public void DropView(Catalog.Table view)
        {
            _catalog.DropObject(view.ObjectId);
            Execute("DROP VIEW IF EXISTS " + Q(view.SqliteName));
        }

        public void DropObjects(IList<SchemaObjectName> names, bool ifExists, string kind, params string[] types)
        {
            foreach (SchemaObjectName name in names)
            {
                string schema = name.SchemaIdentifier?.Value ?? "dbo";
                if (types.Contains("V"))
                {
                    Catalog.Table view = _catalog.Find(schema, name.BaseIdentifier.Value);
                    if (view != null && view.Type == "V")
                    {
                        DropView(view);
                        continue;
                    }
                }
                Catalog.CatalogObject found = _catalog.FindObject(schema, name.BaseIdentifier.Value);
                if (found == null || !types.Contains(found.Type))
                {
                    if (ifExists) continue;
                    throw new SqlServerError(3701, $"Cannot drop the {kind} '{Translator.Script(name)}', because it does not exist or you do not have permission.");
                }
                _catalog.DropObject(found.ObjectId);
            }
        }

        /// <summary>Stores a function or procedure; its T-SQL text is run or inlined when it is called.</summary>
        public void CreateModule(SchemaObjectName name, string type, TSqlStatement statement, bool alter, bool createOrAlter)
        {
            string schema = name.SchemaIdentifier?.Value ?? "dbo";
            Catalog.CatalogObject existing = _catalog.FindObject(schema, name.BaseIdentifier.Value);
            if (existing != null && (alter || createOrAlter))
            {
                _catalog.DropObject(existing.ObjectId);
            }
            else if (existing != null)
            {
                throw new SqlServerError(2714, $"There is already an object named '{name.BaseIdentifier.Value}' in the database.");
            }
            else if (alter)
            {
                throw new SqlServerError(208, $"Invalid object name '{name.BaseIdentifier.Value}'.");
            }
            string text = Translator.Script(statement);
            int start = text.IndexOf("CREATE", StringComparison.OrdinalIgnoreCase);
            int alterAt = text.IndexOf("ALTER", StringComparison.OrdinalIgnoreCase);
            if (alter && alterAt >= 0 && (start < 0 || alterAt < start))
            {
                text = text.Substring(0, alterAt) + "CREATE" + text.Substring(alterAt + 5);
            }
            else if (createOrAlter)
            {
                int or = text.IndexOf("OR ALTER", StringComparison.OrdinalIgnoreCase);
                text = text.Remove(or, "OR ALTER".Length);
            }
            _catalog.AddModule(schema, name.BaseIdentifier.Value, type, text.Trim());
        }
    }
}
