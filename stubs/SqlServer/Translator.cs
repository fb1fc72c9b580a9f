// SQL Server stand-in: rewrites T-SQL statements, parsed by ScriptDom, into SQLite SQL. It resolves names against
// the catalog, so that it knows the declared SQL Server type of every expression (result columns get the types the
// client casts to) and can pick the SQLite form that keeps T-SQL's meaning (+ on strings, datetime arithmetic, ...).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServer
{
    public sealed class Translator
    {
        readonly Catalog _catalog;
        readonly Func<string, SqlType> _variableType;
        readonly Dictionary<string, (string Sql, SqlType Type)> _substitutions = new Dictionary<string, (string, SqlType)>(StringComparer.OrdinalIgnoreCase);

        public Translator(Catalog catalog, Func<string, SqlType> variableType)
        {
            _catalog = catalog;
            _variableType = variableType;
        }

        /// <summary>SQLite parameter name to T-SQL variable name (lower case) of the variables the statement reads.</summary>
        public Dictionary<string, string> Parameters { get; } = new Dictionary<string, string>();

        /// <summary>Whether the statement's (outermost) query reads one table without joins.</summary>
        public bool SingleSource { get; private set; }

        /// <summary>Adds the table's missing key columns as hidden columns (FOR BROWSE / KeyInfo metadata).</summary>
        public bool BrowseMode { get; set; }

        public static SqlServerError NotSupported(TSqlFragment fragment)
        {
            string text = fragment == null ? "" : Script(fragment);
            if (text.Length > 200)
            {
                text = text.Substring(0, 200) + "...";
            }
            return new SqlServerError(102, $"The SQL Server stand-in does not support this T-SQL ({fragment?.GetType().Name}): {text}");
        }

        public static string Script(TSqlFragment fragment)
        {
            var text = new StringBuilder();
            for (int i = fragment.FirstTokenIndex; i <= fragment.LastTokenIndex && i >= 0; i++)
            {
                text.Append(fragment.ScriptTokenStream[i].Text);
            }
            return text.ToString();
        }

        public static string Q(string identifier)
        {
            return Catalog.Quote(identifier);
        }

        static string Literal(string text)
        {
            return "'" + text.Replace("'", "''") + "'";
        }

        // ----- names -----

        sealed class Source
        {
            public string Alias;
            public Catalog.Table Table;
            public List<ResultColumn> Columns;
        }

        sealed class Scope
        {
            public Scope Parent;
            public List<Source> Sources = new List<Source>();
            public Dictionary<string, List<ResultColumn>> Ctes = new Dictionary<string, List<ResultColumn>>(StringComparer.OrdinalIgnoreCase);

            public List<ResultColumn> FindCte(string name)
            {
                for (Scope scope = this; scope != null; scope = scope.Parent)
                {
                    if (scope.Ctes.TryGetValue(name, out var columns))
                    {
                        return columns;
                    }
                }
                return null;
            }
        }

        static List<ResultColumn> TableColumns(Catalog.Table table)
        {
            return table.Columns.Select(c => new ResultColumn { Name = c.Name, Type = c.Type, Table = table, Column = c }).ToList();
        }

        /// <summary>Resolves a (possibly partial) object name to the catalog's table or view.</summary>
        public Catalog.Table FindTable(SchemaObjectName name)
        {
            return _catalog.Find(name.SchemaIdentifier?.Value, name.BaseIdentifier.Value);
        }

        public static string PlainName(SchemaObjectName name)
        {
            return string.Join(".", name.Identifiers.Select(i => i.Value));
        }

        public string TableName(SchemaObjectName name)
        {
            Catalog.Table table = FindTable(name);
            return table != null ? table.SqliteName : Catalog.SqliteName(string.IsNullOrEmpty(name.SchemaIdentifier?.Value) ? null : name.SchemaIdentifier.Value, name.BaseIdentifier.Value);
        }

        ResultColumn Resolve(IList<Identifier> identifiers, Scope scope)
        {
            string column = identifiers[identifiers.Count - 1].Value;
            string qualifier = identifiers.Count >= 2 ? identifiers[identifiers.Count - 2].Value : null;
            for (Scope current = scope; current != null; current = current.Parent)
            {
                foreach (Source source in current.Sources)
                {
                    if (qualifier != null && !source.Alias.Equals(qualifier, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    ResultColumn found = source.Columns?.FirstOrDefault(c => c.Name != null && c.Name.Equals(column, StringComparison.OrdinalIgnoreCase));
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        string Variable(string name, out SqlType type)
        {
            string key = name.ToLowerInvariant();
            if (_substitutions.TryGetValue(key, out var substitution))
            {
                type = substitution.Type;
                return "(" + substitution.Sql + ")";
            }
            type = _variableType(key);
            var sqliteName = new StringBuilder("@");
            foreach (char c in key.Substring(1))
            {
                sqliteName.Append(char.IsLetterOrDigit(c) && c < 128 || c == '_' ? c.ToString() : "_" + ((int)c).ToString("x"));
            }
            Parameters[sqliteName.ToString()] = key;
            return sqliteName.ToString();
        }

        // ----- queries -----

        /// <summary>A SELECT statement's query (with its WITH clause) as one SQLite SELECT.</summary>
        public string Select(SelectStatement statement, out List<ResultColumn> columns)
        {
            var scope = new Scope();
            string with = With(statement.WithCtesAndXmlNamespaces, scope);
            return with + Query(statement.QueryExpression, scope, out columns, null, true);
        }

        string With(WithCtesAndXmlNamespaces with, Scope scope)
        {
            if (with == null || with.CommonTableExpressions.Count == 0)
            {
                return "";
            }
            var parts = new List<string>();
            bool recursive = false;
            foreach (CommonTableExpression cte in with.CommonTableExpressions)
            {
                string name = cte.ExpressionName.Value;
                string[] names = cte.Columns.Count > 0 ? cte.Columns.Select(c => c.Value).ToArray() : null;
                if (cte.QueryExpression is BinaryQueryExpression binary && References(binary.SecondQueryExpression, name))
                {
                    recursive = true;
                    var anchorScope = new Scope { Parent = scope };
                    Query(binary.FirstQueryExpression, anchorScope, out var anchorColumns, names, false);
                    scope.Ctes[name] = anchorColumns.Select((c, i) => c.Renamed(names?[i] ?? c.Name)).ToList();
                }
                string sql = Query(cte.QueryExpression, new Scope { Parent = scope }, out var columns, names, false);
                scope.Ctes[name] = columns.Select((c, i) => c.Renamed(names != null && i < names.Length ? names[i] : c.Name)).ToList();
                parts.Add(Q(name) + (names != null ? "(" + string.Join(", ", names.Select(Q)) + ")" : "") + " AS (" + sql + ")");
            }
            return "WITH " + (recursive ? "RECURSIVE " : "") + string.Join(", ", parts) + " ";
        }

        static bool References(TSqlFragment fragment, string name)
        {
            for (int i = fragment.FirstTokenIndex; i <= fragment.LastTokenIndex; i++)
            {
                var token = fragment.ScriptTokenStream[i];
                if ((token.TokenType == TSqlTokenType.Identifier || token.TokenType == TSqlTokenType.QuotedIdentifier) && token.Text.Trim('[', ']', '"').Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        string Query(QueryExpression query, Scope outer, out List<ResultColumn> columns, string[] names, bool top)
        {
            string sql;
            switch (query)
            {
                case QuerySpecification specification:
                    sql = Specification(specification, outer, out columns, names, top);
                    break;
                case BinaryQueryExpression binary:
                {
                    string first = Query(binary.FirstQueryExpression, outer, out columns, names, false);
                    string second = Query(binary.SecondQueryExpression, outer, out var secondColumns, null, false);
                    for (int i = 0; i < columns.Count && i < secondColumns.Count; i++)
                    {
                        if (columns[i].Type == null || (columns[i].Type.IsText && secondColumns[i].Type != null && secondColumns[i].Type.IsText && secondColumns[i].Type.Length != columns[i].Type.Length))
                        {
                            var type = columns[i].Type == null ? secondColumns[i].Type : columns[i].Type.Length < 0 || secondColumns[i].Type.Length < 0 ? new SqlType(columns[i].Type.IsUnicode || secondColumns[i].Type.IsUnicode ? "nvarchar" : "varchar", -1)
                                : new SqlType(columns[i].Type.IsUnicode || secondColumns[i].Type.IsUnicode ? "nvarchar" : "varchar", Math.Max(columns[i].Type.Length, secondColumns[i].Type.Length));
                            columns[i] = new ResultColumn { Name = columns[i].Name, Type = type };
                        }
                        else
                        {
                            columns[i] = new ResultColumn { Name = columns[i].Name, Type = columns[i].Type };
                        }
                    }
                    string op = binary.BinaryQueryExpressionType == BinaryQueryExpressionType.Union ? (binary.All ? "UNION ALL" : "UNION")
                        : binary.BinaryQueryExpressionType == BinaryQueryExpressionType.Except ? "EXCEPT" : "INTERSECT";
                    sql = first + " " + op + " " + second;
                    break;
                }
                case QueryParenthesisExpression parenthesis:
                    sql = Query(parenthesis.QueryExpression, outer, out columns, names, top);
                    if (parenthesis.OrderByClause != null || parenthesis.OffsetClause != null)
                    {
                        sql = "SELECT * FROM (" + sql + ")";
                    }
                    break;
                default:
                    throw NotSupported(query);
            }
            if (!(query is QuerySpecification))
            {
                var orderScope = new Scope { Parent = outer };
                orderScope.Sources.Add(new Source { Alias = "", Columns = columns });
                sql += OrderAndLimit(query.OrderByClause, query.OffsetClause, null, orderScope);
            }
            return sql;
        }

        string OrderAndLimit(OrderByClause orderBy, OffsetClause offset, TopRowFilter topFilter, Scope scope)
        {
            var sql = new StringBuilder();
            if (orderBy != null)
            {
                sql.Append(" ORDER BY ").Append(string.Join(", ", orderBy.OrderByElements.Select(e => Expression(e.Expression, scope, out _) + (e.SortOrder == SortOrder.Descending ? " DESC" : ""))));
            }
            if (topFilter != null)
            {
                if (topFilter.Percent)
                {
                    throw NotSupported(topFilter);
                }
                sql.Append(" LIMIT ").Append(Expression(topFilter.Expression, scope, out _));
            }
            else if (offset != null)
            {
                sql.Append(" LIMIT ").Append(offset.FetchExpression != null ? Expression(offset.FetchExpression, scope, out _) : "-1");
                sql.Append(" OFFSET ").Append(Expression(offset.OffsetExpression, scope, out _));
            }
            return sql.ToString();
        }

        string Specification(QuerySpecification query, Scope outer, out List<ResultColumn> columns, string[] names, bool top)
        {
            var scope = new Scope { Parent = outer };
            string from = query.FromClause == null ? "" : " FROM " + string.Join(", ", query.FromClause.TableReferences.Select(t => TableReference(t, scope)));
            columns = new List<ResultColumn>();
            var elements = new List<string>();
            foreach (SelectElement element in query.SelectElements)
            {
                switch (element)
                {
                    case SelectStarExpression star:
                    {
                        string qualifier = star.Qualifier?.Identifiers.Last().Value;
                        elements.Add(qualifier == null ? "*" : Q(qualifier) + ".*");
                        foreach (Source source in scope.Sources.Where(s => qualifier == null || s.Alias.Equals(qualifier, StringComparison.OrdinalIgnoreCase)))
                        {
                            if (source.Columns == null)
                            {
                                columns.Add(new ResultColumn { UnknownStar = true });
                            }
                            else
                            {
                                columns.AddRange(source.Columns.Where(c => !c.Hidden));
                            }
                        }
                        break;
                    }
                    case SelectScalarExpression scalar:
                    {
                        string sql = Expression(scalar.Expression, scope, out SqlType type);
                        string name = scalar.ColumnName?.Value ?? (scalar.Expression is ColumnReferenceExpression reference && reference.MultiPartIdentifier != null
                            ? reference.MultiPartIdentifier.Identifiers.Last().Value : "");
                        if (names != null && columns.Count < names.Length)
                        {
                            name = names[columns.Count];
                        }
                        ResultColumn origin = scalar.Expression is ColumnReferenceExpression column && column.MultiPartIdentifier != null ? Resolve(column.MultiPartIdentifier.Identifiers, scope) : null;
                        columns.Add(new ResultColumn { Name = name, Type = type, Table = origin?.Table, Column = origin?.Column });
                        elements.Add(name.Length > 0 ? sql + " AS " + Q(name) : sql);
                        break;
                    }
                    case SelectSetVariable assignment:
                    {
                        string sql = Expression(assignment.Expression, scope, out SqlType type);
                        if (assignment.AssignmentKind != AssignmentKind.Equals)
                        {
                            string current = Variable(assignment.Variable.Name, out SqlType variableType);
                            sql = Arithmetic(assignment.AssignmentKind, current, variableType, sql, type, out type);
                        }
                        columns.Add(new ResultColumn { Name = "", Type = type, AssignTo = assignment.Variable.Name.ToLowerInvariant() });
                        elements.Add(sql);
                        break;
                    }
                    default:
                        throw NotSupported(element);
                }
            }
            if (top)
            {
                SingleSource = scope.Sources.Count == 1 && scope.Sources[0].Table != null && query.FromClause.TableReferences[0] is NamedTableReference;
            }
            if (top && BrowseMode && scope.Sources.Count == 1 && scope.Sources[0].Table?.PrimaryKey != null && !columns.Any(c => c.UnknownStar))
            {
                Source source = scope.Sources[0];
                foreach (string key in source.Table.PrimaryKey.Columns)
                {
                    if (!columns.Any(c => c.Table == source.Table && c.Column != null && c.Column.Name.Equals(key, StringComparison.OrdinalIgnoreCase)))
                    {
                        Catalog.Column keyColumn = source.Table.Find(key);
                        columns.Add(new ResultColumn { Name = keyColumn.Name, Type = keyColumn.Type, Table = source.Table, Column = keyColumn, Hidden = true });
                        elements.Add(Q(source.Alias) + "." + Q(keyColumn.Name));
                    }
                }
            }
            var sqlText = new StringBuilder("SELECT ");
            if (query.UniqueRowFilter == UniqueRowFilter.Distinct)
            {
                sqlText.Append("DISTINCT ");
            }
            sqlText.Append(string.Join(", ", elements)).Append(from);
            if (query.WhereClause != null)
            {
                sqlText.Append(" WHERE ").Append(Predicate(query.WhereClause.SearchCondition, scope));
            }
            if (query.GroupByClause != null)
            {
                sqlText.Append(" GROUP BY ").Append(string.Join(", ", query.GroupByClause.GroupingSpecifications.Select(g =>
                    g is ExpressionGroupingSpecification e ? Expression(e.Expression, scope, out _) : throw NotSupported(g))));
            }
            if (query.HavingClause != null)
            {
                sqlText.Append(" HAVING ").Append(Predicate(query.HavingClause.SearchCondition, scope));
            }
            sqlText.Append(OrderAndLimit(query.OrderByClause, query.OffsetClause, query.TopRowFilter, scope));
            return sqlText.ToString();
        }

        string TableReference(TableReference reference, Scope scope)
        {
            switch (reference)
            {
                case NamedTableReference named:
                {
                    string baseName = named.SchemaObject.BaseIdentifier.Value;
                    string alias = named.Alias?.Value ?? baseName;
                    List<ResultColumn> cte = named.SchemaObject.SchemaIdentifier == null ? scope.FindCte(baseName) : null;
                    if (cte != null)
                    {
                        scope.Sources.Add(new Source { Alias = alias, Columns = cte });
                        return Q(baseName) + " AS " + Q(alias);
                    }
                    Catalog.Table table = FindTable(named.SchemaObject);
                    scope.Sources.Add(new Source { Alias = alias, Table = table, Columns = table == null ? null : TableColumns(table) });
                    if (table == null)
                    {
                        throw new SqlServerError(208, $"Invalid object name '{PlainName(named.SchemaObject)}'.");
                    }
                    return Q(table.SqliteName) + " AS " + Q(alias);
                }
                case VariableTableReference variable:
                {
                    string name = variable.Variable.Name;
                    Catalog.Table table = _catalog.Find(null, name);
                    if (table == null)
                    {
                        throw new SqlServerError(1087, $"Must declare the table variable \"{name}\".");
                    }
                    string alias = variable.Alias?.Value ?? name;
                    scope.Sources.Add(new Source { Alias = alias, Table = table, Columns = TableColumns(table) });
                    return Q(table.SqliteName) + " AS " + Q(alias);
                }
                case QualifiedJoin join:
                {
                    string left = TableReference(join.FirstTableReference, scope);
                    string right = TableReference(join.SecondTableReference, scope);
                    string kind = join.QualifiedJoinType == QualifiedJoinType.Inner ? "INNER JOIN" : join.QualifiedJoinType == QualifiedJoinType.LeftOuter ? "LEFT JOIN"
                        : join.QualifiedJoinType == QualifiedJoinType.RightOuter ? "RIGHT JOIN" : "FULL JOIN";
                    return left + " " + kind + " " + right + " ON " + Predicate(join.SearchCondition, scope);
                }
                case UnqualifiedJoin join when join.UnqualifiedJoinType == UnqualifiedJoinType.CrossJoin:
                    return TableReference(join.FirstTableReference, scope) + " CROSS JOIN " + TableReference(join.SecondTableReference, scope);
                case UnqualifiedJoin join:
                    return Apply(join, scope);
                case JoinParenthesisTableReference parenthesis:
                    return "(" + TableReference(parenthesis.Join, scope) + ")";
                case QueryDerivedTable derived:
                {
                    string[] names = derived.Columns.Count > 0 ? derived.Columns.Select(c => c.Value).ToArray() : null;
                    string sql = Query(derived.QueryExpression, scope.Parent, out var columns, names, false);
                    string alias = derived.Alias.Value;
                    scope.Sources.Add(new Source { Alias = alias, Columns = columns.Any(c => c.UnknownStar) ? null : columns });
                    return "(" + sql + ") AS " + Q(alias);
                }
                case InlineDerivedTable values:
                {
                    string alias = values.Alias.Value;
                    var rows = new List<string>();
                    var types = new SqlType[values.Columns.Count];
                    foreach (RowValue row in values.RowValues)
                    {
                        rows.Add("(" + string.Join(", ", row.ColumnValues.Select((v, i) =>
                        {
                            string sql = Expression(v, scope, out SqlType type);
                            types[i] = types[i] ?? type;
                            return sql;
                        })) + ")");
                    }
                    var columns = values.Columns.Select((c, i) => new ResultColumn { Name = c.Value, Type = types[i] }).ToList();
                    scope.Sources.Add(new Source { Alias = alias, Columns = columns });
                    return "(SELECT " + string.Join(", ", columns.Select((c, i) => "column" + (i + 1) + " AS " + Q(c.Name))) + " FROM (VALUES " + string.Join(", ", rows) + ")) AS " + Q(alias);
                }
                case SchemaObjectFunctionTableReference function:
                {
                    string sql = TableFunction(function.SchemaObject, function.Parameters, scope, out var columns);
                    string alias = function.Alias?.Value ?? function.SchemaObject.BaseIdentifier.Value;
                    scope.Sources.Add(new Source { Alias = alias, Columns = columns });
                    return "(" + sql + ") AS " + Q(alias);
                }
                default:
                    throw NotSupported(reference);
            }
        }

        /// <summary>CROSS/OUTER APPLY: SQLite has no lateral join, so only what the code sends gets a rewrite (none yet).</summary>
        string Apply(UnqualifiedJoin join, Scope scope)
        {
            throw NotSupported(join);
        }

        string TableFunction(SchemaObjectName name, IList<ScalarExpression> arguments, Scope scope, out List<ResultColumn> columns)
        {
            Catalog.CatalogObject function = _catalog.FindObject(name.SchemaIdentifier?.Value ?? "dbo", name.BaseIdentifier.Value);
            if (function == null || function.Type != "IF")
            {
                throw new SqlServerError(208, $"Invalid object name '{Script(name)}'.");
            }
            var definition = (CreateFunctionStatement)ParseModule(function.Definition);
            var returns = (SelectFunctionReturnType)definition.ReturnType;
            return Inline(definition.Parameters, arguments, scope, out columns, returns.SelectStatement);
        }

        string Inline(IList<ProcedureParameter> parameters, IList<ScalarExpression> arguments, Scope scope, out List<ResultColumn> columns, SelectStatement select)
        {
            var saved = new Dictionary<string, (string, SqlType)>(_substitutions, StringComparer.OrdinalIgnoreCase);
            try
            {
                var values = new List<(string, (string, SqlType))>();
                for (int i = 0; i < parameters.Count; i++)
                {
                    SqlType type = SqlType.From(parameters[i].DataType);
                    string sql = i < arguments.Count && !(arguments[i] is DefaultLiteral) ? Expression(arguments[i], scope, out _)
                        : parameters[i].Value != null ? Expression(parameters[i].Value, scope, out _) : "NULL";
                    values.Add((parameters[i].VariableName.Value, (Coerce(sql, null, type), type)));
                }
                _substitutions.Clear();
                foreach (var value in values)
                {
                    _substitutions[value.Item1] = value.Item2;
                }
                return Select(select, out columns);
            }
            finally
            {
                _substitutions.Clear();
                foreach (var pair in saved)
                {
                    _substitutions[pair.Key] = pair.Value;
                }
            }
        }

        public static TSqlStatement ParseModule(string definition)
        {
            var parser = new TSql160Parser(true);
            var script = (TSqlScript)parser.Parse(new StringReader(definition), out IList<ParseError> errors);
            if (errors.Count > 0)
            {
                throw new SqlServerError(102, errors[0].Message);
            }
            return script.Batches[0].Statements[0];
        }

        // ----- expressions -----

        public string Expression(ScalarExpression expression, out SqlType type)
        {
            return Expression(expression, new Scope(), out type);
        }

        public string Predicate(BooleanExpression expression)
        {
            return Predicate(expression, new Scope());
        }

        string Expression(ScalarExpression expression, Scope scope, out SqlType type)
        {
            type = null;
            switch (expression)
            {
                case ColumnReferenceExpression column:
                {
                    if (column.ColumnType == ColumnType.Wildcard)
                    {
                        return "*";
                    }
                    if (column.MultiPartIdentifier == null)
                    {
                        throw NotSupported(column);
                    }
                    var identifiers = column.MultiPartIdentifier.Identifiers;
                    ResultColumn resolved = Resolve(identifiers, scope);
                    type = resolved?.Type;
                    return identifiers.Count >= 2 ? Q(identifiers[identifiers.Count - 2].Value) + "." + Q(identifiers[identifiers.Count - 1].Value) : Q(identifiers[0].Value);
                }
                case IntegerLiteral integer:
                    type = long.Parse(integer.Value, CultureInfo.InvariantCulture) is long n && n >= int.MinValue && n <= int.MaxValue ? SqlType.Int : SqlType.BigInt;
                    return integer.Value;
                case NumericLiteral numeric:
                {
                    string digits = numeric.Value.TrimStart('0');
                    int dot = numeric.Value.IndexOf('.');
                    int scale = dot < 0 ? 0 : numeric.Value.Length - dot - 1;
                    type = new SqlType("numeric", 0, Math.Max(digits.Replace(".", "").Length, Math.Max(scale, 1)), scale);
                    return numeric.Value.StartsWith(".") ? "0" + numeric.Value : numeric.Value.EndsWith(".") ? numeric.Value + "0" : numeric.Value;
                }
                case RealLiteral real:
                    type = SqlType.Float;
                    return real.Value;
                case MoneyLiteral money:
                    type = new SqlType("money", 0, 19, 4);
                    return money.Value.TrimStart('$');
                case StringLiteral text:
                    type = new SqlType(text.IsNational ? "nvarchar" : "varchar", Math.Max(text.Value.Length, 1));
                    return Literal(text.Value);
                case BinaryLiteral binary:
                    type = new SqlType("varbinary", Math.Max((binary.Value.Length - 2) / 2, 1));
                    return "X'" + (binary.Value.Length % 2 == 1 ? "0" : "") + binary.Value.Substring(2) + "'";
                case NullLiteral _:
                    return "NULL";
                case DefaultLiteral _:
                    return "DEFAULT";
                case VariableReference variable:
                    return Variable(variable.Name, out type);
                case GlobalVariableExpression global:
                    return GlobalVariable(global, out type);
                case ParenthesisExpression parenthesis:
                    return "(" + Expression(parenthesis.Expression, scope, out type) + ")";
                case UnaryExpression unary:
                {
                    string operand = Expression(unary.Expression, scope, out type);
                    return unary.UnaryExpressionType == UnaryExpressionType.Negative ? "(-" + operand + ")" : unary.UnaryExpressionType == UnaryExpressionType.BitwiseNot ? "(~" + operand + ")" : operand;
                }
                case BinaryExpression binary:
                {
                    string left = Expression(binary.FirstExpression, scope, out SqlType leftType);
                    string right = Expression(binary.SecondExpression, scope, out SqlType rightType);
                    return Binary(binary.BinaryExpressionType, left, leftType, right, rightType, out type);
                }
                case FunctionCall call:
                    return Function(call, scope, out type);
                case CastCall cast:
                    type = SqlType.From(cast.DataType, true);
                    return Cast(cast.Parameter, type, null, false, scope);
                case ConvertCall convert:
                    type = SqlType.From(convert.DataType, true);
                    return Cast(convert.Parameter, type, convert.Style, false, scope);
                case TryCastCall tryCast:
                    type = SqlType.From(tryCast.DataType, true);
                    return Cast(tryCast.Parameter, type, null, true, scope);
                case TryConvertCall tryConvert:
                    type = SqlType.From(tryConvert.DataType, true);
                    return Cast(tryConvert.Parameter, type, tryConvert.Style, true, scope);
                case SearchedCaseExpression searched:
                {
                    var sql = new StringBuilder("CASE");
                    foreach (SearchedWhenClause when in searched.WhenClauses)
                    {
                        sql.Append(" WHEN ").Append(Predicate(when.WhenExpression, scope)).Append(" THEN ").Append(Expression(when.ThenExpression, scope, out SqlType thenType));
                        type = Wider(type, thenType);
                    }
                    if (searched.ElseExpression != null)
                    {
                        sql.Append(" ELSE ").Append(Expression(searched.ElseExpression, scope, out SqlType elseType));
                        type = Wider(type, elseType);
                    }
                    return sql.Append(" END").ToString();
                }
                case SimpleCaseExpression simple:
                {
                    var sql = new StringBuilder("CASE ").Append(Expression(simple.InputExpression, scope, out _));
                    foreach (SimpleWhenClause when in simple.WhenClauses)
                    {
                        sql.Append(" WHEN ").Append(Expression(when.WhenExpression, scope, out _)).Append(" THEN ").Append(Expression(when.ThenExpression, scope, out SqlType thenType));
                        type = Wider(type, thenType);
                    }
                    if (simple.ElseExpression != null)
                    {
                        sql.Append(" ELSE ").Append(Expression(simple.ElseExpression, scope, out SqlType elseType));
                        type = Wider(type, elseType);
                    }
                    return sql.Append(" END").ToString();
                }
                case CoalesceExpression coalesce:
                {
                    var parts = new List<string>();
                    foreach (ScalarExpression part in coalesce.Expressions)
                    {
                        parts.Add(Expression(part, scope, out SqlType partType));
                        type = Wider(type, partType);
                    }
                    return "coalesce(" + string.Join(", ", parts) + ")";
                }
                case NullIfExpression nullIf:
                    return "nullif(" + Expression(nullIf.FirstExpression, scope, out type) + ", " + Expression(nullIf.SecondExpression, scope, out _) + ")";
                case IIfCall iif:
                {
                    string then = Expression(iif.ThenExpression, scope, out SqlType thenType);
                    string otherwise = Expression(iif.ElseExpression, scope, out SqlType elseType);
                    type = Wider(thenType, elseType);
                    return "CASE WHEN " + Predicate(iif.Predicate, scope) + " THEN " + then + " ELSE " + otherwise + " END";
                }
                case ScalarSubquery subquery:
                {
                    string sql = Query(subquery.QueryExpression, scope, out var columns, null, false);
                    type = columns.FirstOrDefault()?.Type;
                    return "(" + sql + ")";
                }
                case LeftFunctionCall left:
                    return "ss_left(" + Expression(left.Parameters[0], scope, out type) + ", " + Expression(left.Parameters[1], scope, out _) + ")";
                case RightFunctionCall right:
                    return "ss_right(" + Expression(right.Parameters[0], scope, out type) + ", " + Expression(right.Parameters[1], scope, out _) + ")";
                case ParameterlessCall parameterless:
                    if (parameterless.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp)
                    {
                        type = SqlType.DateTime;
                        return "ss_getdate()";
                    }
                    type = SqlType.SysName;
                    return "ss_user_name()";
                case ParseCall parse:
                    type = SqlType.From(parse.DataType, true);
                    return Cast(parse.StringValue, type, null, false, scope);
                case TryParseCall tryParse:
                    type = SqlType.From(tryParse.DataType, true);
                    return Cast(tryParse.StringValue, type, null, true, scope);
                default:
                    throw NotSupported(expression);
            }
        }

        static SqlType Wider(SqlType a, SqlType b)
        {
            if (a == null)
            {
                return b;
            }
            if (b == null)
            {
                return a;
            }
            if (a.IsText && b.IsText)
            {
                string name = a.IsUnicode || b.IsUnicode ? "nvarchar" : "varchar";
                return new SqlType(name, a.Length < 0 || b.Length < 0 ? -1 : Math.Max(a.Length, b.Length));
            }
            return Precedence(b) > Precedence(a) ? b : a;
        }

        /// <summary>SQL Server's data type precedence (higher wins in an expression).</summary>
        static int Precedence(SqlType type)
        {
            switch (type.Name)
            {
                case "datetimeoffset": return 25;
                case "datetime2": return 24;
                case "datetime": return 23;
                case "smalldatetime": return 22;
                case "date": return 21;
                case "time": return 20;
                case "float": return 19;
                case "real": return 18;
                case "decimal": case "numeric": return 17;
                case "money": return 16;
                case "smallmoney": return 15;
                case "bigint": return 14;
                case "int": return 13;
                case "smallint": return 12;
                case "tinyint": return 11;
                case "bit": return 10;
                case "ntext": return 9;
                case "text": return 8;
                case "image": return 7;
                case "uniqueidentifier": return 5;
                case "nvarchar": case "nchar": return 4;
                case "varchar": case "char": return 3;
                case "varbinary": case "binary": return 2;
                default: return 0;
            }
        }

        string Binary(BinaryExpressionType kind, string left, SqlType leftType, string right, SqlType rightType, out SqlType type)
        {
            type = Wider(leftType, rightType);
            switch (kind)
            {
                case BinaryExpressionType.Add:
                    if (leftType != null && leftType.IsText && rightType != null && rightType.IsText || (leftType?.IsText == true && right == "NULL") || (rightType?.IsText == true && left == "NULL"))
                    {
                        type = leftType == null ? rightType : rightType == null ? leftType : new SqlType(leftType.IsUnicode || rightType.IsUnicode ? "nvarchar" : "varchar",
                            leftType.Length < 0 || rightType.Length < 0 || leftType.Length + rightType.Length > 8000 ? -1 : leftType.Length + rightType.Length);
                        return "(" + left + " || " + right + ")";
                    }
                    if (leftType != null && leftType.IsDateTime && rightType != null && rightType.IsNumeric)
                    {
                        type = leftType;
                        return "ss_dateadd('day', " + right + ", " + left + ")";
                    }
                    if (rightType != null && rightType.IsDateTime && leftType != null && leftType.IsNumeric)
                    {
                        type = rightType;
                        return "ss_dateadd('day', " + left + ", " + right + ")";
                    }
                    if (leftType != null && leftType.IsNumeric && rightType != null && rightType.IsNumeric)
                    {
                        return "(" + left + " + " + right + ")";
                    }
                    return "ss_add(" + left + ", " + right + ")";
                case BinaryExpressionType.Subtract:
                    if (leftType != null && leftType.IsDateTime && rightType != null && rightType.IsDateTime)
                    {
                        // datetime - datetime: the difference as a datetime counted from 1900-01-01 (to the second).
                        type = SqlType.DateTime;
                        return "ss_dateadd('second', ss_datediff('second', " + right + ", " + left + "), '1900-01-01 00:00:00.000')";
                    }
                    if (leftType != null && leftType.IsDateTime && (rightType == null || rightType.IsNumeric))
                    {
                        type = leftType;
                        return "ss_dateadd('day', -(" + right + "), " + left + ")";
                    }
                    return "(" + left + " - " + right + ")";
                case BinaryExpressionType.Multiply:
                    return "(" + left + " * " + right + ")";
                case BinaryExpressionType.Divide:
                    if (leftType != null && rightType != null && leftType.IsInteger && rightType.IsInteger)
                    {
                        return "(" + left + " / " + right + ")";
                    }
                    if (type != null && type.IsExactNumeric && !type.IsInteger)
                    {
                        type = new SqlType("numeric", 0, 38, Math.Max(6, type.Scale));
                    }
                    return "(CAST(" + left + " AS REAL) / " + right + ")";
                case BinaryExpressionType.Modulo:
                    return "(" + left + " % " + right + ")";
                case BinaryExpressionType.BitwiseAnd:
                    return "(" + left + " & " + right + ")";
                case BinaryExpressionType.BitwiseOr:
                    return "(" + left + " | " + right + ")";
                case BinaryExpressionType.BitwiseXor:
                    return "ss_xor(" + left + ", " + right + ")";
                default:
                    throw new SqlServerError(102, "Unsupported operator " + kind);
            }
        }

        string Arithmetic(AssignmentKind kind, string current, SqlType currentType, string value, SqlType valueType, out SqlType type)
        {
            switch (kind)
            {
                case AssignmentKind.AddEquals: return Binary(BinaryExpressionType.Add, current, currentType, value, valueType, out type);
                case AssignmentKind.SubtractEquals: return Binary(BinaryExpressionType.Subtract, current, currentType, value, valueType, out type);
                case AssignmentKind.MultiplyEquals: return Binary(BinaryExpressionType.Multiply, current, currentType, value, valueType, out type);
                case AssignmentKind.DivideEquals: return Binary(BinaryExpressionType.Divide, current, currentType, value, valueType, out type);
                case AssignmentKind.ModEquals: return Binary(BinaryExpressionType.Modulo, current, currentType, value, valueType, out type);
                case AssignmentKind.BitwiseAndEquals: return Binary(BinaryExpressionType.BitwiseAnd, current, currentType, value, valueType, out type);
                case AssignmentKind.BitwiseOrEquals: return Binary(BinaryExpressionType.BitwiseOr, current, currentType, value, valueType, out type);
                case AssignmentKind.BitwiseXorEquals: return Binary(BinaryExpressionType.BitwiseXor, current, currentType, value, valueType, out type);
                default:
                    type = valueType;
                    return value;
            }
        }

        string GlobalVariable(GlobalVariableExpression global, out SqlType type)
        {
            switch (global.Name.ToUpperInvariant())
            {
                case "@@ROWCOUNT": type = SqlType.Int; return "ss_rowcount()";
                case "@@IDENTITY": type = SqlType.Identity; return "ss_scope_identity()";
                case "@@TRANCOUNT": type = SqlType.Int; return "ss_trancount()";
                case "@@SPID": type = SqlType.SmallInt; return "ss_spid()";
                case "@@ERROR": type = SqlType.Int; return "ss_error()";
                case "@@VERSION": type = new SqlType("nvarchar", 300); return "ss_version()";
                case "@@SERVERNAME": type = SqlType.SysName; return "ss_server_name()";
                case "@@SERVICENAME": type = SqlType.SysName; return "'MSSQLSERVER'";
                case "@@LANGUAGE": type = SqlType.SysName; return "'us_english'";
                case "@@DATEFIRST": type = SqlType.TinyInt; return "7";
                case "@@MAX_PRECISION": type = SqlType.TinyInt; return "38";
                case "@@LANGID": type = SqlType.SmallInt; return "0";
                case "@@TEXTSIZE": type = SqlType.Int; return "2147483647";
                case "@@MICROSOFTVERSION": type = SqlType.Int; return "251660240";
                default: throw new SqlServerError(137, $"Must declare the scalar variable \"{global.Name}\".");
            }
        }

        string Cast(ScalarExpression value, SqlType target, ScalarExpression style, bool tryOnly, Scope scope)
        {
            string sql = Expression(value, scope, out SqlType source);
            if (sql == "NULL")
            {
                return "NULL";
            }
            string styleSql = style == null ? (source != null && source.IsDateTime && target.IsText ? "0" : "NULL") : Expression(style, scope, out _);
            if (!tryOnly && style == null)
            {
                if (target.IsInteger && (source == null || source.IsNumeric || source.IsText))
                {
                    return source != null && source.IsInteger ? sql : "CAST(" + sql + " AS INTEGER)";
                }
                if (target.Name == "float" || target.Name == "real")
                {
                    return "CAST(" + sql + " AS REAL)";
                }
                if (target.IsText && source != null && (source.IsText || source.IsInteger || source.Name == "uniqueidentifier") && (target.Length < 0 || (source.IsInteger && target.Length >= 20)))
                {
                    return source.IsText ? sql : "CAST(" + sql + " AS TEXT)";
                }
                if (target.Name == "bit" && (value is IntegerLiteral || source?.Name == "bit"))
                {
                    return value is IntegerLiteral literal ? (literal.Value == "0" ? "0" : "1") : sql;
                }
            }
            return "ss_cast(" + sql + ", " + Literal(target.ToString()) + ", " + styleSql + ", " + (tryOnly ? "1" : "0") + ")";
        }

        /// <summary>Converts a value to a target column's type where SQLite's affinity would not (dates, GUIDs, bits).</summary>
        public string Coerce(string sql, SqlType source, SqlType target)
        {
            if (target == null || sql == "NULL" || sql == "DEFAULT")
            {
                return sql;
            }
            if ((target.IsDateTime || target.Name == "time") && (source == null || !source.IsDateTime || source.Name != target.Name)
                || target.Name == "uniqueidentifier" && (source == null || source.Name != "uniqueidentifier")
                || target.Name == "bit" && (source == null || !(source.Name == "bit"))
                || target.IsExactNumeric && !target.IsInteger && (source == null || !source.IsExactNumeric))
            {
                return "ss_cast(" + sql + ", " + Literal(target.ToString()) + ", NULL, 0)";
            }
            return sql;
        }

        string DatePart(ScalarExpression expression)
        {
            if (expression is ColumnReferenceExpression column && column.MultiPartIdentifier?.Identifiers.Count == 1)
            {
                return Literal(column.MultiPartIdentifier.Identifiers[0].Value.ToLowerInvariant());
            }
            if (expression is StringLiteral literal)
            {
                return Literal(literal.Value.ToLowerInvariant());
            }
            if (expression is IdentifierLiteral identifier)
            {
                return Literal(identifier.Value.ToLowerInvariant());
            }
            throw NotSupported(expression);
        }

        string Function(FunctionCall call, Scope scope, out SqlType type)
        {
            string name = call.FunctionName.Value.ToLowerInvariant();
            var args = call.Parameters;
            type = null;
            if (call.CallTarget != null)
            {
                if (call.CallTarget is MultiPartIdentifierCallTarget target)
                {
                    return UserFunction(target.MultiPartIdentifier.Identifiers.Last().Value, call, scope, out type);
                }
                throw NotSupported(call);
            }
            string Arg(int i) => Expression(args[i], scope, out _);
            string ArgT(int i, out SqlType t) => Expression(args[i], scope, out t);
            string All() => string.Join(", ", args.Select(a => Expression(a, scope, out _)));
            string sql;
            switch (name)
            {
                case "isnull":
                    sql = "ifnull(" + ArgT(0, out type) + ", " + ArgT(1, out SqlType second) + ")";
                    type = type ?? second;
                    return sql;
                case "getdate": case "current_timestamp": type = SqlType.DateTime; return "ss_getdate()";
                case "sysdatetime": case "sysdatetimeoffset": type = new SqlType("datetime2", 0, 0, 7); return "ss_getdate()";
                case "getutcdate": type = SqlType.DateTime; return "ss_getutcdate()";
                case "sysutcdatetime": type = new SqlType("datetime2", 0, 0, 7); return "ss_getutcdate()";
                case "dateadd":
                    sql = "ss_dateadd(" + DatePart(args[0]) + ", " + Arg(1) + ", " + ArgT(2, out type) + ")";
                    type = type != null && (type.IsDateTime || type.Name == "time") ? type : SqlType.DateTime;
                    return sql;
                case "datediff": type = SqlType.Int; return "ss_datediff(" + DatePart(args[0]) + ", " + Arg(1) + ", " + Arg(2) + ")";
                case "datediff_big": type = SqlType.BigInt; return "ss_datediff(" + DatePart(args[0]) + ", " + Arg(1) + ", " + Arg(2) + ")";
                case "datepart": type = SqlType.Int; return "ss_datepart(" + DatePart(args[0]) + ", " + Arg(1) + ")";
                case "datename": type = new SqlType("nvarchar", 30); return "ss_datename(" + DatePart(args[0]) + ", " + Arg(1) + ")";
                case "year": case "month": case "day": type = SqlType.Int; return "ss_datepart('" + name + "', " + Arg(0) + ")";
                case "eomonth": type = SqlType.Date; return "ss_eomonth(" + All() + ")";
                case "datefromparts": type = SqlType.Date; return "ss_datefromparts(" + All() + ")";
                case "len": ArgT(0, out type); type = type != null && type.Length < 0 ? SqlType.BigInt : SqlType.Int; return "ss_len(" + Arg(0) + ")";
                case "datalength": type = SqlType.Int; return "ss_datalength(" + Arg(0) + ")";
                case "charindex": type = SqlType.Int; return "ss_charindex(" + All() + ")";
                case "patindex": type = SqlType.Int; return "ss_patindex(" + All() + ")";
                case "substring": return "ss_substring(" + ArgT(0, out type) + ", " + Arg(1) + ", " + Arg(2) + ")";
                case "upper": case "lower": case "ltrim": case "rtrim": case "trim": case "reverse":
                    return (name == "reverse" ? "ss_reverse" : name) + "(" + ArgT(0, out type) + ")";
                case "replace": sql = "ss_replace(" + ArgT(0, out type) + ", " + Arg(1) + ", " + Arg(2) + ")"; type = type ?? SqlType.NVarCharMax; return sql;
                case "replicate": ArgT(0, out type); type = new SqlType(type != null && !type.IsUnicode ? "varchar" : "nvarchar", -1); return "ss_replicate(" + All() + ")";
                case "space": type = new SqlType("varchar", 8000); return "ss_space(" + All() + ")";
                case "stuff": return "ss_stuff(" + ArgT(0, out type) + ", " + Arg(1) + ", " + Arg(2) + ", " + Arg(3) + ")";
                case "concat": type = SqlType.NVarCharMax; return "ss_concat(" + All() + ")";
                case "quotename": type = new SqlType("nvarchar", 258); return "ss_quotename(" + All() + ")";
                case "str": type = new SqlType("varchar", 10); return "ss_str(" + All() + ")";
                case "char": case "nchar": type = new SqlType(name == "char" ? "char" : "nchar", 1); return "char(" + Arg(0) + ")";
                case "ascii": case "unicode": type = SqlType.Int; return "unicode(" + Arg(0) + ")";
                case "abs": return "abs(" + ArgT(0, out type) + ")";
                case "ceiling": return "ss_ceiling(" + ArgT(0, out type) + ")";
                case "floor": return "ss_floor(" + ArgT(0, out type) + ")";
                case "round": return "ss_round(" + ArgT(0, out type) + (args.Count > 1 ? ", " + Arg(1) : ", 0") + (args.Count > 2 ? ", " + Arg(2) : "") + ")";
                case "power": type = SqlType.Float; return "ss_power(" + All() + ")";
                case "sqrt": type = SqlType.Float; return "ss_sqrt(" + All() + ")";
                case "sign": type = SqlType.Int; return "ss_sign(" + All() + ")";
                case "rand": type = SqlType.Float; return "((abs(random()) % 1000000000) / 1000000000.0)";
                case "pi": type = SqlType.Float; return "3.141592653589793";
                case "newid": type = SqlType.UniqueIdentifier; return "ss_newid()";
                case "count": case "count_big":
                {
                    type = name == "count" ? SqlType.Int : SqlType.BigInt;
                    string argument = args.Count == 0 ? "*" : Arg(0);
                    return Over("count(" + (call.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + argument + ")", call, scope);
                }
                case "sum":
                {
                    string argument = ArgT(0, out type);
                    type = type == null ? null : type.IsInteger ? (type.Name == "bigint" ? SqlType.BigInt : SqlType.Int) : type.IsExactNumeric ? new SqlType(type.Name == "money" ? "money" : "decimal", 0, 38, type.Scale) : SqlType.Float;
                    return Over("sum(" + (call.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + argument + ")", call, scope);
                }
                case "avg":
                {
                    string argument = ArgT(0, out type);
                    type = type == null ? null : type.IsInteger ? (type.Name == "bigint" ? SqlType.BigInt : SqlType.Int) : type.IsExactNumeric ? new SqlType("decimal", 0, 38, Math.Max(6, type.Scale)) : SqlType.Float;
                    return Over("avg(" + (call.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + argument + ")", call, scope);
                }
                case "min": case "max":
                    return Over(name + "(" + ArgT(0, out type) + ")", call, scope);
                case "string_agg":
                    type = SqlType.NVarCharMax;
                    return "group_concat(" + Arg(0) + ", " + Arg(1) + ")";
                case "row_number": case "rank": case "dense_rank": case "ntile":
                    type = SqlType.BigInt;
                    return Over(name + "(" + All() + ")", call, scope);
                case "lag": case "lead": case "first_value": case "last_value":
                    sql = name + "(" + ArgT(0, out type) + (args.Count > 1 ? ", " + string.Join(", ", args.Skip(1).Select(a => Expression(a, scope, out _))) : "") + ")";
                    return Over(sql, call, scope);
                case "scope_identity": type = SqlType.Identity; return "ss_scope_identity()";
                case "ident_current":
                    type = SqlType.Identity;
                    return "(SELECT seq FROM main.sqlite_sequence WHERE name = " + Literal(TableName(ObjectNameLiteral(args[0]))) + ")";
                case "object_id":
                    type = SqlType.Int;
                    return ObjectId(args[0], args.Count > 1 ? args[1] : null, scope);
                case "type_id":
                    type = SqlType.Int;
                    return ObjectId(args[0], new StringLiteral { Value = "TT" }, scope);
                case "object_name":
                    type = SqlType.SysName;
                    return "(SELECT name FROM __ss_objects WHERE object_id = " + Arg(0) + ")";
                case "object_schema_name":
                    type = SqlType.SysName;
                    return "(SELECT s.name FROM __ss_objects o JOIN __ss_schemas s ON s.schema_id = o.schema_id WHERE o.object_id = " + Arg(0) + ")";
                case "schema_name":
                    type = SqlType.SysName;
                    return "(SELECT name FROM __ss_schemas WHERE schema_id = " + (args.Count > 0 ? Arg(0) : "1") + ")";
                case "schema_id":
                    type = SqlType.Int;
                    return "(SELECT schema_id FROM __ss_schemas WHERE name = " + (args.Count > 0 ? Arg(0) : "'dbo'") + ")";
                case "col_length":
                    type = SqlType.SmallInt;
                    return "(SELECT ss_type_prop(c.type, 'max_length') FROM __ss_columns c WHERE c.object_id = " + ObjectId(args[0], null, scope) + " AND c.name = " + Arg(1) + ")";
                case "col_name":
                    type = SqlType.SysName;
                    return "(SELECT name FROM __ss_columns WHERE object_id = " + Arg(0) + " AND column_id = " + Arg(1) + ")";
                case "columnproperty":
                    type = SqlType.Int;
                    return "(SELECT CASE lower(" + Arg(2) + ") WHEN 'isidentity' THEN is_identity WHEN 'allowsnull' THEN is_nullable WHEN 'iscomputed' THEN computed IS NOT NULL " +
                        "WHEN 'precision' THEN ss_type_prop(type, 'precision') WHEN 'scale' THEN ss_type_prop(type, 'scale') WHEN 'charmaxlen' THEN ss_type_prop(type, 'char_length') END FROM __ss_columns WHERE object_id = " + Arg(0) + " AND name = " + Arg(1) + ")";
                case "objectproperty": case "objectpropertyex":
                    type = name == "objectproperty" ? SqlType.Int : SqlType.Variant;
                    return "(SELECT CASE lower(" + Arg(1) + ") WHEN 'isusertable' THEN type = 'U' WHEN 'istable' THEN type = 'U' WHEN 'isview' THEN type = 'V' WHEN 'isprocedure' THEN type = 'P' " +
                        "WHEN 'isscalarfunction' THEN type = 'FN' WHEN 'istablefunction' THEN type IN ('IF', 'TF') WHEN 'isinlinefunction' THEN type = 'IF' WHEN 'istrigger' THEN type = 'TR' " +
                        "WHEN 'isprimarykey' THEN type = 'PK' WHEN 'isforeignkey' THEN type = 'F' WHEN 'ismsshipped' THEN 0 WHEN 'ownerid' THEN 1 WHEN 'schemaid' THEN schema_id " +
                        "WHEN 'tablehasprimarykey' THEN EXISTS (SELECT 1 FROM __ss_objects k WHERE k.parent_object_id = o.object_id AND k.type = 'PK') " +
                        "WHEN 'tablehasidentity' THEN EXISTS (SELECT 1 FROM __ss_columns c WHERE c.object_id = o.object_id AND c.is_identity = 1) END FROM __ss_objects o WHERE object_id = " + Arg(0) + ")";
                case "object_definition":
                    type = SqlType.NVarCharMax;
                    return "(SELECT definition FROM __ss_objects WHERE object_id = " + Arg(0) + ")";
                case "serverproperty": type = SqlType.Variant; return "ss_serverproperty(" + Arg(0) + ")";
                case "databasepropertyex": type = SqlType.Variant; return "ss_databasepropertyex(" + All() + ")";
                case "fileproperty": type = SqlType.Int; return "ss_fileproperty(" + All() + ")";
                case "db_name": type = SqlType.SysName; return args.Count == 0 ? "ss_db_name()" : "(SELECT name FROM \"sys.databases\" WHERE database_id = " + Arg(0) + ")";
                case "db_id": type = SqlType.SmallInt; return args.Count == 0 ? "(SELECT database_id FROM \"sys.databases\" WHERE name = ss_db_name())" : "(SELECT database_id FROM \"sys.databases\" WHERE name = " + Arg(0) + ")";
                case "user_name": case "suser_name": case "suser_sname": case "original_login": case "system_user": case "current_user":
                    type = SqlType.SysName; return "ss_user_name()";
                case "user_id": case "suser_id": type = SqlType.Int; return "1";
                case "host_name": type = SqlType.SysName; return "ss_host_name()";
                case "app_name": type = SqlType.SysName; return "ss_app_name()";
                case "is_member": case "is_srvrolemember": case "has_dbaccess": case "has_perms_by_name": type = SqlType.Int; return "1";
                case "isnumeric": type = SqlType.Int; return "ss_isnumeric(" + Arg(0) + ")";
                case "isdate": type = SqlType.Int; return "ss_isdate(" + Arg(0) + ")";
                case "checksum": case "binary_checksum": type = SqlType.Int; return "ss_checksum(" + All() + ")";
                case "hashbytes": type = new SqlType("varbinary", 8000); return "ss_hashbytes(" + All() + ")";
                case "error_message": type = new SqlType("nvarchar", 4000); return "ss_error_message()";
                case "error_number": case "error_severity": case "error_state": type = SqlType.Int; return "ss_" + name + "()";
                case "error_line": type = SqlType.Int; return "0";
                case "error_procedure": type = SqlType.SysName; return "NULL";
                case "xact_state": type = SqlType.SmallInt; return "(CASE WHEN ss_trancount() > 0 THEN 1 ELSE 0 END)";
                case "json_value": type = new SqlType("nvarchar", 4000); return "json_extract(" + Arg(0) + ", " + Arg(1) + ")";
                case "isjson": type = SqlType.Int; return "json_valid(" + Arg(0) + ")";
                case "choose":
                {
                    string index = Arg(0);
                    var parts = new StringBuilder("CASE " + index);
                    for (int i = 1; i < args.Count; i++)
                    {
                        parts.Append(" WHEN " + i + " THEN " + ArgT(i, out SqlType partType));
                        type = Wider(type, partType);
                    }
                    return parts.Append(" END").ToString();
                }
                default:
                    return UserFunction("dbo", call, scope, out type);
            }
        }

        string Over(string sql, FunctionCall call, Scope scope)
        {
            OverClause over = call.OverClause;
            if (over == null)
            {
                return sql;
            }
            var parts = new List<string>();
            if (over.Partitions.Count > 0)
            {
                parts.Add("PARTITION BY " + string.Join(", ", over.Partitions.Select(p => Expression(p, scope, out _))));
            }
            if (over.OrderByClause != null)
            {
                parts.Add("ORDER BY " + string.Join(", ", over.OrderByClause.OrderByElements.Select(e => Expression(e.Expression, scope, out _) + (e.SortOrder == SortOrder.Descending ? " DESC" : ""))));
            }
            if (over.WindowFrameClause != null)
            {
                parts.Add(Script(over.WindowFrameClause));
            }
            return sql + " OVER (" + string.Join(" ", parts) + ")";
        }

        static SchemaObjectName ObjectNameLiteral(ScalarExpression expression)
        {
            if (!(expression is StringLiteral literal))
            {
                throw NotSupported(expression);
            }
            var parser = new TSql160Parser(true);
            var name = parser.ParseSchemaObjectName(new StringReader(literal.Value), out IList<ParseError> errors);
            if (errors.Count > 0)
            {
                throw new SqlServerError(102, errors[0].Message);
            }
            return name;
        }

        /// <summary>OBJECT_ID('[schema.]name'[, 'type']) as a lookup in the catalog (temporary tables by their session name).</summary>
        string ObjectId(ScalarExpression nameExpression, ScalarExpression typeExpression, Scope scope)
        {
            string typeFilter = typeExpression == null ? "" : " AND o.type = trim(" + Expression(typeExpression, scope, out _) + ")";
            if (nameExpression is StringLiteral literal)
            {
                SchemaObjectName name = ObjectNameLiteral(literal);
                string baseName = name.BaseIdentifier.Value;
                if (baseName.StartsWith("#"))
                {
                    Catalog.Table temp = _catalog.Find(null, baseName);
                    return temp == null ? "NULL" : temp.ObjectId.ToString(CultureInfo.InvariantCulture);
                }
                Catalog.Table system = name.SchemaIdentifier != null ? _catalog.Find(name.SchemaIdentifier.Value, baseName) : null;
                if (system != null && system.IsSystem)
                {
                    return system.ObjectId.ToString(CultureInfo.InvariantCulture);
                }
                return "(SELECT o.object_id FROM __ss_objects o JOIN __ss_schemas s ON s.schema_id = o.schema_id WHERE o.name = " + Literal(baseName) +
                    " AND s.name = " + Literal(name.SchemaIdentifier?.Value ?? "dbo") + typeFilter + ")";
            }
            string text = Expression(nameExpression, scope, out _);
            return "(SELECT o.object_id FROM __ss_objects o JOIN __ss_schemas s ON s.schema_id = o.schema_id WHERE o.name = ss_name_part(" + text + ", 1) AND s.name = ss_name_part(" + text + ", 2)" + typeFilter + ")";
        }

        /// <summary>A scalar user function whose body is one RETURN expression, inlined with its arguments.</summary>
        string UserFunction(string schema, FunctionCall call, Scope scope, out SqlType type)
        {
            Catalog.CatalogObject function = _catalog.FindObject(schema, call.FunctionName.Value);
            if (function == null || function.Type != "FN")
            {
                throw new SqlServerError(195, $"'{call.FunctionName.Value}' is not a recognized built-in function name.");
            }
            var definition = (CreateFunctionStatement)ParseModule(function.Definition);
            type = SqlType.From(((ScalarFunctionReturnType)definition.ReturnType).DataType);
            ScalarExpression body = ReturnExpression(definition.StatementList);
            if (body == null)
            {
                throw new SqlServerError(102, $"The SQL Server stand-in only inlines scalar functions whose body is one RETURN expression ({function.Name}).");
            }
            var saved = new Dictionary<string, (string, SqlType)>(_substitutions, StringComparer.OrdinalIgnoreCase);
            try
            {
                var values = new List<(string, (string, SqlType))>();
                for (int i = 0; i < definition.Parameters.Count; i++)
                {
                    ProcedureParameter parameter = definition.Parameters[i];
                    SqlType parameterType = SqlType.From(parameter.DataType);
                    string sql = i < call.Parameters.Count && !(call.Parameters[i] is DefaultLiteral) ? Expression(call.Parameters[i], scope, out _)
                        : parameter.Value != null ? Expression(parameter.Value, scope, out _) : "NULL";
                    values.Add((parameter.VariableName.Value, (Coerce(sql, null, parameterType), parameterType)));
                }
                _substitutions.Clear();
                foreach (var value in values)
                {
                    _substitutions[value.Item1] = value.Item2;
                }
                return Coerce(Expression(body, new Scope(), out _), null, type);
            }
            finally
            {
                _substitutions.Clear();
                foreach (var pair in saved)
                {
                    _substitutions[pair.Key] = pair.Value;
                }
            }
        }

        static ScalarExpression ReturnExpression(StatementList statements)
        {
            if (statements == null || statements.Statements.Count != 1)
            {
                return null;
            }
            switch (statements.Statements[0])
            {
                case ReturnStatement ret:
                    return ret.Expression;
                case BeginEndBlockStatement block:
                    return ReturnExpression(block.StatementList);
                default:
                    return null;
            }
        }

        // ----- predicates -----

        string Predicate(BooleanExpression expression, Scope scope)
        {
            switch (expression)
            {
                case BooleanComparisonExpression comparison:
                {
                    string left = Expression(comparison.FirstExpression, scope, out SqlType leftType);
                    string right = Expression(comparison.SecondExpression, scope, out SqlType rightType);
                    Align(ref left, leftType, ref right, rightType);
                    string op;
                    switch (comparison.ComparisonType)
                    {
                        case BooleanComparisonType.Equals: op = "="; break;
                        case BooleanComparisonType.GreaterThan: op = ">"; break;
                        case BooleanComparisonType.LessThan: op = "<"; break;
                        case BooleanComparisonType.GreaterThanOrEqualTo: case BooleanComparisonType.NotLessThan: op = ">="; break;
                        case BooleanComparisonType.LessThanOrEqualTo: case BooleanComparisonType.NotGreaterThan: op = "<="; break;
                        case BooleanComparisonType.NotEqualToBrackets: case BooleanComparisonType.NotEqualToExclamation: op = "<>"; break;
                        default: throw NotSupported(comparison);
                    }
                    return left + " " + op + " " + right + Collate(leftType, rightType);
                }
                case BooleanBinaryExpression binary:
                    return Predicate(binary.FirstExpression, scope) + (binary.BinaryExpressionType == BooleanBinaryExpressionType.And ? " AND " : " OR ") + Predicate(binary.SecondExpression, scope);
                case BooleanNotExpression not:
                    return "NOT (" + Predicate(not.Expression, scope) + ")";
                case BooleanParenthesisExpression parenthesis:
                    return "(" + Predicate(parenthesis.Expression, scope) + ")";
                case BooleanIsNullExpression isNull:
                    return Expression(isNull.Expression, scope, out _) + (isNull.IsNot ? " IS NOT NULL" : " IS NULL");
                case InPredicate inPredicate:
                {
                    string value = Expression(inPredicate.Expression, scope, out SqlType valueType);
                    string list;
                    if (inPredicate.Subquery != null)
                    {
                        list = Query(inPredicate.Subquery.QueryExpression, scope, out _, null, false);
                    }
                    else
                    {
                        list = string.Join(", ", inPredicate.Values.Select(v =>
                        {
                            string item = Expression(v, scope, out SqlType itemType);
                            string ignored = value;
                            Align(ref ignored, valueType, ref item, itemType);
                            return item;
                        }));
                    }
                    return value + (valueType != null && valueType.IsText ? " COLLATE " + SqlFunctions.Collation : "") + (inPredicate.NotDefined ? " NOT IN (" : " IN (") + list + ")";
                }
                case LikePredicate like:
                {
                    string value = Expression(like.FirstExpression, scope, out _);
                    string pattern = Expression(like.SecondExpression, scope, out _);
                    string escape = like.EscapeExpression == null ? null : Expression(like.EscapeExpression, scope, out _);
                    if (like.SecondExpression is StringLiteral literal && !literal.Value.Contains('['))
                    {
                        return value + (like.NotDefined ? " NOT LIKE " : " LIKE ") + pattern + (escape != null ? " ESCAPE " + escape : "");
                    }
                    return "ss_like(" + value + ", " + pattern + ", " + (escape ?? "NULL") + (like.NotDefined ? ") = 0" : ") = 1");
                }
                case BooleanTernaryExpression ternary:
                {
                    string value = Expression(ternary.FirstExpression, scope, out SqlType valueType);
                    string low = Expression(ternary.SecondExpression, scope, out SqlType lowType);
                    string high = Expression(ternary.ThirdExpression, scope, out SqlType highType);
                    string copy = value;
                    Align(ref value, valueType, ref low, lowType);
                    Align(ref copy, valueType, ref high, highType);
                    return value + (ternary.TernaryExpressionType == BooleanTernaryExpressionType.NotBetween ? " NOT BETWEEN " : " BETWEEN ") + low + " AND " + high;
                }
                case ExistsPredicate exists:
                    return "EXISTS (" + Query(exists.Subquery.QueryExpression, scope, out _, null, false) + ")";
                case SubqueryComparisonPredicate subquery when subquery.ComparisonType == BooleanComparisonType.Equals && subquery.SubqueryComparisonPredicateType != SubqueryComparisonPredicateType.All:
                    return Expression(subquery.Expression, scope, out _) + " IN (" + Query(subquery.Subquery.QueryExpression, scope, out _, null, false) + ")";
                default:
                    throw NotSupported(expression);
            }
        }

        /// <summary>Makes both sides of a comparison comparable the way SQL Server converts them (dates, GUIDs).</summary>
        void Align(ref string left, SqlType leftType, ref string right, SqlType rightType)
        {
            if (leftType != null && (leftType.IsDateTime || leftType.Name == "uniqueidentifier") && (rightType == null || rightType.IsText))
            {
                right = Coerce(right, rightType, leftType.Name == "uniqueidentifier" ? leftType : SqlType.DateTime);
            }
            else if (rightType != null && (rightType.IsDateTime || rightType.Name == "uniqueidentifier") && (leftType == null || leftType.IsText))
            {
                left = Coerce(left, leftType, rightType.Name == "uniqueidentifier" ? rightType : SqlType.DateTime);
            }
        }

        static string Collate(SqlType left, SqlType right)
        {
            return left != null && left.IsText && (right == null || right.IsText) || right != null && right.IsText && left == null ? " COLLATE " + SqlFunctions.Collation : "";
        }

        // ----- data modification -----

        public string Insert(InsertStatement statement, out List<ResultColumn> output, out Catalog.Table table)
        {
            var scope = new Scope();
            string with = With(statement.WithCtesAndXmlNamespaces, scope);
            InsertSpecification insert = statement.InsertSpecification;
            Catalog.Table target = TargetTable(insert.Target);
            table = target;
            List<Catalog.Column> columns = insert.Columns.Count > 0
                ? insert.Columns.Select(c => target.Find(c.MultiPartIdentifier.Identifiers.Last().Value) ?? throw new SqlServerError(207, $"Invalid column name '{c.MultiPartIdentifier.Identifiers.Last().Value}'.")).ToList()
                : table.Columns.Where(c => !c.Identity && c.Computed == null).ToList();
            var sql = new StringBuilder(with + "INSERT INTO " + Q(table.SqliteName));
            switch (insert.InsertSource)
            {
                case ValuesInsertSource values when values.IsDefaultValues:
                    sql.Append(" DEFAULT VALUES");
                    break;
                case ValuesInsertSource values:
                {
                    sql.Append(" (").Append(string.Join(", ", columns.Select(c => Q(c.Name)))).Append(") VALUES ");
                    var rows = new List<string>();
                    foreach (RowValue row in values.RowValues)
                    {
                        if (row.ColumnValues.Count != columns.Count)
                        {
                            throw new SqlServerError(110, "There are fewer columns in the INSERT statement than values specified in the VALUES clause. The number of values in the VALUES clause must match the number of columns specified in the INSERT statement.");
                        }
                        rows.Add("(" + string.Join(", ", row.ColumnValues.Select((v, i) =>
                        {
                            if (v is DefaultLiteral)
                            {
                                return columns[i].Default != null ? DefaultSql(columns[i]) : "NULL";
                            }
                            string value = Expression(v, scope, out SqlType type);
                            return Coerce(value, type, columns[i].Type);
                        })) + ")");
                    }
                    sql.Append(string.Join(", ", rows));
                    break;
                }
                case SelectInsertSource select:
                {
                    sql.Append(" (").Append(string.Join(", ", columns.Select(c => Q(c.Name)))).Append(") ");
                    string[] names = columns.Select((c, i) => "__c" + i).ToArray();
                    string query = Query(select.Select, scope, out var selected, names, false);
                    if (selected.Count == columns.Count && !selected.Any(c => c.UnknownStar) && selected.Where((c, i) => Coerce("x", c.Type, columns[i].Type) != "x").Any())
                    {
                        query = "SELECT " + string.Join(", ", selected.Select((c, i) => Coerce(Q("__q") + "." + Q(c.Name), c.Type, columns[i].Type))) + " FROM (" + query + ") AS " + Q("__q");
                    }
                    sql.Append(query);
                    break;
                }
                default:
                    throw NotSupported(insert.InsertSource);
            }
            output = Output(insert.OutputClause, table, sql, "inserted");
            return sql.ToString();
        }

        List<ResultColumn> Output(OutputClause clause, Catalog.Table table, StringBuilder sql, string pseudoTable)
        {
            if (clause == null)
            {
                return null;
            }
            var scope = new Scope();
            scope.Sources.Add(new Source { Alias = pseudoTable, Table = table, Columns = TableColumns(table) });
            var columns = new List<ResultColumn>();
            var elements = new List<string>();
            foreach (SelectElement element in clause.SelectColumns)
            {
                if (element is SelectScalarExpression scalar)
                {
                    string expression = Expression(scalar.Expression, scope, out SqlType type).Replace(Q(pseudoTable) + ".", "");
                    string name = scalar.ColumnName?.Value ?? (scalar.Expression is ColumnReferenceExpression reference ? reference.MultiPartIdentifier.Identifiers.Last().Value : "");
                    columns.Add(new ResultColumn { Name = name, Type = type });
                    elements.Add(expression);
                }
                else if (element is SelectStarExpression)
                {
                    columns.AddRange(TableColumns(table));
                    elements.Add("*");
                }
                else
                {
                    throw NotSupported(element);
                }
            }
            sql.Append(" RETURNING ").Append(string.Join(", ", elements));
            return columns;
        }

        Catalog.Table TargetTable(TableReference target)
        {
            Catalog.Table table;
            switch (target)
            {
                case NamedTableReference named:
                    table = FindTable(named.SchemaObject);
                    if (table == null)
                    {
                        throw new SqlServerError(208, $"Invalid object name '{PlainName(named.SchemaObject)}'.");
                    }
                    break;
                case VariableTableReference variable:
                    table = _catalog.Find(null, variable.Variable.Name) ?? throw new SqlServerError(1087, $"Must declare the table variable \"{variable.Variable.Name}\".");
                    break;
                default:
                    throw NotSupported(target);
            }
            if (table.Type != "U")
            {
                throw new SqlServerError(4405, $"View or function '{table.Name}' is not updatable because the modification affects multiple base tables.");
            }
            return table;
        }

        /// <summary>A column's declared default as SQLite SQL.</summary>
        public string DefaultSql(Catalog.Column column)
        {
            var parser = new TSql160Parser(true);
            ScalarExpression expression = parser.ParseExpression(new StringReader(column.Default), out IList<ParseError> errors);
            if (errors.Count > 0)
            {
                throw new SqlServerError(102, errors[0].Message);
            }
            string sql = Expression(expression, new Scope(), out SqlType type);
            return Coerce(sql, type, column.Type);
        }

        public string Update(UpdateStatement statement, out List<ResultColumn> output, out Catalog.Table table)
        {
            var scope = new Scope();
            string with = With(statement.WithCtesAndXmlNamespaces, scope);
            UpdateSpecification update = statement.UpdateSpecification;
            var sql = new StringBuilder(with);
            if (update.FromClause == null)
            {
                Catalog.Table target = TargetTable(update.Target);
                table = target;
                string alias = (update.Target as NamedTableReference)?.Alias?.Value ?? table.Name;
                scope.Sources.Add(new Source { Alias = alias, Table = table, Columns = TableColumns(table) });
                sql.Append("UPDATE ").Append(Q(table.SqliteName)).Append(" AS ").Append(Q(alias)).Append(" SET ");
                sql.Append(string.Join(", ", update.SetClauses.Select(s => SetClause(s, target, scope))));
                string where = update.WhereClause == null ? null : Predicate(update.WhereClause.SearchCondition, scope);
                if (update.TopRowFilter != null)
                {
                    where = "rowid IN (SELECT rowid FROM " + Q(table.SqliteName) + " AS " + Q(alias) + (where == null ? "" : " WHERE " + where) + " LIMIT " + Expression(update.TopRowFilter.Expression, scope, out _) + ")";
                }
                if (where != null)
                {
                    sql.Append(" WHERE ").Append(where);
                }
            }
            else
            {
                string from = string.Join(", ", update.FromClause.TableReferences.Select(t => TableReference(t, scope)));
                Source target = TargetSource(update.Target, scope, ref from, out table);
                var values = new List<string>();
                var sets = new List<string>();
                foreach (SetClause set in update.SetClauses)
                {
                    if (!(set is AssignmentSetClause assignment) || assignment.Column == null || assignment.Variable != null)
                    {
                        throw NotSupported(set);
                    }
                    Catalog.Column column = table.Find(assignment.Column.MultiPartIdentifier.Identifiers.Last().Value) ?? throw new SqlServerError(207, $"Invalid column name '{assignment.Column.MultiPartIdentifier.Identifiers.Last().Value}'.");
                    string value = Expression(assignment.NewValue, scope, out SqlType type);
                    if (assignment.AssignmentKind != AssignmentKind.Equals)
                    {
                        value = Arithmetic(assignment.AssignmentKind, Q(target.Alias) + "." + Q(column.Name), column.Type, value, type, out type);
                    }
                    values.Add((value == "DEFAULT" ? (column.Default != null ? DefaultSql(column) : "NULL") : Coerce(value, type, column.Type)) + " AS " + Q("__v" + values.Count));
                    sets.Add(Q(column.Name) + " = " + Q("__s") + "." + Q("__v" + (values.Count - 1)));
                }
                string where = update.WhereClause == null ? "" : " WHERE " + Predicate(update.WhereClause.SearchCondition, scope);
                string limit = update.TopRowFilter == null ? "" : " LIMIT " + Expression(update.TopRowFilter.Expression, scope, out _);
                sql.Append("UPDATE ").Append(Q(table.SqliteName)).Append(" AS ").Append(Q("__t")).Append(" SET ").Append(string.Join(", ", sets))
                    .Append(" FROM (SELECT ").Append(Q(target.Alias)).Append(".rowid AS ").Append(Q("__rid")).Append(", ").Append(string.Join(", ", values))
                    .Append(" FROM ").Append(from).Append(where).Append(limit).Append(") AS ").Append(Q("__s")).Append(" WHERE ").Append(Q("__t")).Append(".rowid = ").Append(Q("__s")).Append(".").Append(Q("__rid"));
            }
            output = Output(update.OutputClause, table, sql, "inserted");
            return sql.ToString();
        }

        string SetClause(SetClause set, Catalog.Table table, Scope scope)
        {
            if (!(set is AssignmentSetClause assignment) || assignment.Column == null || assignment.Variable != null)
            {
                throw NotSupported(set);
            }
            string name = assignment.Column.MultiPartIdentifier.Identifiers.Last().Value;
            Catalog.Column column = table.Find(name) ?? throw new SqlServerError(207, $"Invalid column name '{name}'.");
            string value = Expression(assignment.NewValue, scope, out SqlType type);
            if (value == "DEFAULT")
            {
                return Q(column.Name) + " = " + (column.Default != null ? DefaultSql(column) : "NULL");
            }
            if (assignment.AssignmentKind != AssignmentKind.Equals)
            {
                value = Arithmetic(assignment.AssignmentKind, Q(column.Name), column.Type, value, type, out type);
            }
            return Q(column.Name) + " = " + Coerce(value, type, column.Type);
        }

        /// <summary>The FROM item an UPDATE/DELETE ... FROM names as its target (by alias or table name).</summary>
        Source TargetSource(TableReference targetReference, Scope scope, ref string from, out Catalog.Table table)
        {
            if (!(targetReference is NamedTableReference named))
            {
                throw NotSupported(targetReference);
            }
            string name = named.SchemaObject.BaseIdentifier.Value;
            Source target = null;
            if (named.SchemaObject.SchemaIdentifier == null)
            {
                target = scope.Sources.FirstOrDefault(s => s.Alias.Equals(name, StringComparison.OrdinalIgnoreCase) && s.Table != null);
            }
            if (target == null)
            {
                Catalog.Table named2 = TargetTable(named);
                target = scope.Sources.FirstOrDefault(s => s.Table == named2 || s.Table != null && s.Table.ObjectId == named2.ObjectId && s.Alias.Equals(named2.Name, StringComparison.OrdinalIgnoreCase));
                if (target == null)
                {
                    from = Q(named2.SqliteName) + " AS " + Q(named2.Name) + ", " + from;
                    target = new Source { Alias = named2.Name, Table = named2, Columns = TableColumns(named2) };
                    scope.Sources.Add(target);
                }
            }
            table = target.Table;
            if (table.Type != "U")
            {
                throw new SqlServerError(4405, $"View or function '{table.Name}' is not updatable because the modification affects multiple base tables.");
            }
            return target;
        }

        public string Delete(DeleteStatement statement, out List<ResultColumn> output, out Catalog.Table table)
        {
            var scope = new Scope();
            string with = With(statement.WithCtesAndXmlNamespaces, scope);
            DeleteSpecification delete = statement.DeleteSpecification;
            var sql = new StringBuilder(with);
            if (delete.FromClause == null)
            {
                table = TargetTable(delete.Target);
                string alias = (delete.Target as NamedTableReference)?.Alias?.Value ?? table.Name;
                scope.Sources.Add(new Source { Alias = alias, Table = table, Columns = TableColumns(table) });
                sql.Append("DELETE FROM ").Append(Q(table.SqliteName)).Append(" AS ").Append(Q(alias));
                string where = delete.WhereClause == null ? null : Predicate(delete.WhereClause.SearchCondition, scope);
                if (delete.TopRowFilter != null)
                {
                    where = "rowid IN (SELECT rowid FROM " + Q(table.SqliteName) + " AS " + Q(alias) + (where == null ? "" : " WHERE " + where) + " LIMIT " + Expression(delete.TopRowFilter.Expression, scope, out _) + ")";
                }
                if (where != null)
                {
                    sql.Append(" WHERE ").Append(where);
                }
            }
            else
            {
                string from = string.Join(", ", delete.FromClause.TableReferences.Select(t => TableReference(t, scope)));
                Source target = TargetSource(delete.Target, scope, ref from, out table);
                string where = delete.WhereClause == null ? "" : " WHERE " + Predicate(delete.WhereClause.SearchCondition, scope);
                string limit = delete.TopRowFilter == null ? "" : " LIMIT " + Expression(delete.TopRowFilter.Expression, scope, out _);
                sql.Append("DELETE FROM ").Append(Q(table.SqliteName)).Append(" WHERE rowid IN (SELECT ").Append(Q(target.Alias)).Append(".rowid FROM ").Append(from).Append(where).Append(limit).Append(")");
            }
            output = Output(delete.OutputClause, table, sql, "deleted");
            return sql.ToString();
        }
    }

}
