// SQL Server stand-in: one TDS session's engine. It runs T-SQL batches and RPCs statement by statement on the
// session's own SQLite connection: control flow (IF, WHILE, BEGIN...END, TRY...CATCH, RETURN), variables, dynamic
// SQL (EXEC, sp_executesql), procedures, transactions, SET options (NOCOUNT, FMTONLY, NO_BROWSETABLE), DDL, and the
// queries and data changes that the translator rewrites, sending their results through the TDS writer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServer
{
    public sealed class Executor : IDisposable
    {
        static long _lastDescriptor;

        readonly TSql160Parser _parser = new TSql160Parser(true);
        readonly SchemaBuilder _schema;
        readonly Dictionary<int, (string Definitions, string Statement)> _prepared = new Dictionary<int, (string, string)>();
        readonly string _serverName = Environment.MachineName;
        TdsWriter _writer;
        int _procDepth;
        int _nextHandle = 1;
        long _descriptor;
        bool _noCount;
        bool _fmtOnly;
        bool _browse;
        Frame _frame = new Frame();

        public Executor(string path, int spid)
        {
            Spid = spid;
            Connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false, DefaultTimeout = 600 }.ToString());
            Connection.Open();
            Execute("PRAGMA busy_timeout = 600000; PRAGMA foreign_keys = ON; PRAGMA synchronous = NORMAL;");
            SqlFunctions.Register(Connection, this);
            Catalog = new Catalog(Connection);
            Catalog.CreateSystemViews();
            _schema = new SchemaBuilder(Connection, Catalog, () => NewTranslator(_frame));
        }

        /// <summary>Logs the SQLite statements (setting SQLSERVER_TRACE=1).</summary>
        public static bool Trace { get; set; }

        public SqliteConnection Connection { get; }

        public Catalog Catalog { get; }

        public string DatabaseName { get; set; } = "master";

        public string UserName { get; set; } = "sa";

        public string HostName { get; set; } = "";

        public string AppName { get; set; } = "";

        public int Spid { get; }

        public object RowCount { get; private set; } = 0L;

        public object LastIdentity { get; private set; }

        public int TranCount { get; private set; }

        public int LastError { get; private set; }

        public SqlServerError CaughtError { get; private set; }

        public long TransactionDescriptor => _descriptor;

        sealed class Variable
        {
            public SqlType Type;
            public object Value;
        }

        sealed class Frame
        {
            public Dictionary<string, Variable> Variables = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
            public List<string> TableVariables = new List<string>();
            public object ReturnValue;
        }

        enum Flow
        {
            Next,
            Break,
            Continue,
            Return,
        }

        /// <summary>A parameter of an RPC or EXEC: its name (or null), type, value (.NET form) and output flag.</summary>
        public sealed class Argument
        {
            public string Name;
            public SqlType Type;
            public object Value;
            public bool Output;
            public string CallerVariable;
            public bool IsDefault;
        }

        public void Dispose()
        {
            Connection.Dispose();
        }

        void Execute(string sql)
        {
            using (var command = Connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        Translator NewTranslator(Frame frame)
        {
            return new Translator(Catalog, name => frame.Variables.TryGetValue(name, out Variable variable) ? variable.Type : null);
        }

        SqliteCommand Command(string sql, Translator translator, Frame frame)
        {
            var command = Connection.CreateCommand();
            command.CommandText = sql;
            command.CommandTimeout = 600;
            if (Trace)
            {
                Console.Error.WriteLine($"[{Spid}] SQLite: {sql}");
            }
            foreach (var parameter in translator.Parameters)
            {
                if (!frame.Variables.TryGetValue(parameter.Value, out Variable variable))
                {
                    command.Dispose();
                    throw new SqlServerError(137, $"Must declare the scalar variable \"{parameter.Value}\".");
                }
                command.Parameters.AddWithValue(parameter.Key, variable.Value ?? DBNull.Value);
            }
            return command;
        }

        // ----- entry points from the TDS session -----

        /// <summary>A SQL batch request.</summary>
        public void Batch(string sql, TdsWriter writer)
        {
            _writer = writer;
            _procDepth = 0;
            var frame = new Frame();
            try
            {
                RunText(sql, frame);
            }
            catch (Exception ex)
            {
                ReportError(ex);
            }
            finally
            {
                DropTableVariables(frame);
            }
            _writer.Done(0xFD, 0, 0, 0);
        }

        /// <summary>An RPC request: sp_executesql and the other prepared-statement procedures by id or name, or a procedure.</summary>
        public void Rpc(string name, int procId, List<Argument> arguments, TdsWriter writer)
        {
            _writer = writer;
            _procDepth = 1;
            int status = 0;
            bool failed = false;
            try
            {
                string procedure = procId switch
                {
                    10 => "sp_executesql",
                    11 => "sp_prepare",
                    12 => "sp_execute",
                    13 => "sp_prepexec",
                    15 => "sp_unprepare",
                    _ => name,
                };
                status = CallProcedure(procedure, arguments, true);
            }
            catch (Exception ex)
            {
                failed = true;
                ReportError(ex);
            }
            if (!failed)
            {
                _writer.ReturnStatus(status);
                for (int i = 0; i < arguments.Count; i++)
                {
                    if (arguments[i].Output)
                    {
                        _writer.ReturnValue(i, arguments[i].Name ?? "", arguments[i].Type, arguments[i].Value);
                    }
                }
            }
            _writer.Done(0xFE, (ushort)(failed ? TdsWriter.DoneError : 0), 0, 0);
            _procDepth = 0;
        }

        void ReportError(Exception ex)
        {
            if (Trace)
            {
                Console.Error.WriteLine($"[{Spid}] error: {ex.Message}");
            }
            SqlServerError error = ex as SqlServerError ?? Map(ex);
            LastError = error.Number;
            _writer.Error(error, _serverName);
            _writer.Done(_procDepth > 0 ? (byte)0xFF : (byte)0xFD, TdsWriter.DoneError | TdsWriter.DoneMore, 0, 0);
            if (!(ex is SqlServerError))
            {
                Console.Error.WriteLine($"[{Spid}] {ex.GetType().Name}: {ex.Message}");
            }
        }

        /// <summary>Reset of a pooled connection: open transaction rolled back, session state cleared.</summary>
        public void Reset(TdsWriter writer, bool keepTransaction)
        {
            if (TranCount > 0 && !keepTransaction)
            {
                Execute("ROLLBACK");
                TranCount = 0;
                Catalog.Changed();
            }
            foreach (Catalog.Table table in Catalog.TempTables)
            {
                _schema.DropTable(table);
            }
            _noCount = _fmtOnly = _browse = false;
            _prepared.Clear();
            writer.EnvChangeResetAck();
        }

        // ----- transactions (TM requests and T-SQL statements) -----

        public void BeginTransaction(TdsWriter writer, string name)
        {
            if (TranCount == 0)
            {
                Execute("BEGIN IMMEDIATE");
                _descriptor = Interlocked.Increment(ref _lastDescriptor);
                writer.EnvChangeTransaction(8, _descriptor);
            }
            TranCount++;
        }

        public void CommitTransaction(TdsWriter writer)
        {
            if (TranCount == 0)
            {
                throw new SqlServerError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            }
            TranCount--;
            if (TranCount == 0)
            {
                try
                {
                    Execute("COMMIT");
                }
                catch (SqliteException ex)
                {
                    throw Map(ex);
                }
                writer.EnvChangeTransaction(9, _descriptor);
                Catalog.Changed();
            }
        }

        public void RollbackTransaction(TdsWriter writer, string savepoint)
        {
            if (TranCount == 0)
            {
                throw new SqlServerError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            }
            Catalog.Changed();
            if (!string.IsNullOrEmpty(savepoint))
            {
                Execute("ROLLBACK TO " + Catalog.Quote(savepoint));
                return;
            }
            Execute("ROLLBACK");
            TranCount = 0;
            writer.EnvChangeTransaction(10, _descriptor);
        }

        public void SaveTransaction(string name)
        {
            if (TranCount == 0)
            {
                throw new SqlServerError(628, "Cannot issue SAVE TRANSACTION when there is no active transaction.");
            }
            Execute("SAVEPOINT " + Catalog.Quote(name));
        }

        // ----- statements -----

        void RunText(string sql, Frame frame)
        {
            var script = (TSqlScript)_parser.Parse(new StringReader(sql), out IList<ParseError> errors);
            if (errors.Count > 0)
            {
                throw new SqlServerError(102, $"Incorrect syntax near line {errors[0].Line}: {errors[0].Message}");
            }
            foreach (TSqlBatch batch in script.Batches)
            {
                if (RunList(batch.Statements, frame) == Flow.Return)
                {
                    return;
                }
            }
        }

        Flow RunList(IList<TSqlStatement> statements, Frame frame)
        {
            foreach (TSqlStatement statement in statements)
            {
                Flow flow = Run(statement, frame);
                if (flow != Flow.Next)
                {
                    return flow;
                }
            }
            return Flow.Next;
        }

        Flow Run(TSqlStatement statement, Frame frame)
        {
            Frame saved = _frame;
            _frame = frame;
            try
            {
                return RunStatement(statement, frame);
            }
            catch (SqliteException ex)
            {
                throw Map(ex);
            }
            finally
            {
                _frame = saved;
            }
        }

        Flow RunStatement(TSqlStatement statement, Frame frame)
        {
            switch (statement)
            {
                case SelectStatement select:
                    RunSelect(select, frame);
                    return Flow.Next;
                case InsertStatement _:
                case UpdateStatement _:
                case DeleteStatement _:
                    RunModification(statement, frame);
                    return Flow.Next;
                case DeclareVariableStatement declare:
                    foreach (DeclareVariableElement element in declare.Declarations)
                    {
                        var variable = new Variable { Type = SqlType.From(element.DataType) };
                        frame.Variables[element.VariableName.Value] = variable;
                        if (element.Value != null)
                        {
                            variable.Value = Evaluate(element.Value, frame, variable.Type);
                        }
                    }
                    return Flow.Next;
                case DeclareTableVariableStatement tableVariable:
                {
                    string name = tableVariable.Body.VariableName.Value;
                    _schema.CreateTable(new Catalog.Table { Name = name, IsTemp = true }, tableVariable.Body.Definition);
                    frame.TableVariables.Add(name);
                    return Flow.Next;
                }
                case SetVariableStatement set:
                {
                    if (set.Expression == null)
                    {
                        throw Translator.NotSupported(set);
                    }
                    Variable variable = FindVariable(frame, set.Variable.Name);
                    if (set.AssignmentKind == AssignmentKind.Equals)
                    {
                        variable.Value = Evaluate(set.Expression, frame, variable.Type);
                    }
                    else
                    {
                        var binary = new BinaryExpression { FirstExpression = set.Variable, SecondExpression = set.Expression, BinaryExpressionType = Kind(set.AssignmentKind) };
                        variable.Value = Evaluate(binary, frame, variable.Type);
                    }
                    RowCount = 1L;
                    return Flow.Next;
                }
                case IfStatement ifStatement:
                    if (Test(ifStatement.Predicate, frame))
                    {
                        return Run(ifStatement.ThenStatement, frame);
                    }
                    return ifStatement.ElseStatement != null ? Run(ifStatement.ElseStatement, frame) : Flow.Next;
                case WhileStatement whileStatement:
                    while (Test(whileStatement.Predicate, frame))
                    {
                        Flow flow = Run(whileStatement.Statement, frame);
                        if (flow == Flow.Break)
                        {
                            break;
                        }
                        if (flow == Flow.Return)
                        {
                            return flow;
                        }
                    }
                    return Flow.Next;
                case BeginEndBlockStatement block:
                    return RunList(block.StatementList.Statements, frame);
                case BreakStatement _:
                    return Flow.Break;
                case ContinueStatement _:
                    return Flow.Continue;
                case ReturnStatement returnStatement:
                    frame.ReturnValue = returnStatement.Expression == null ? null : Evaluate(returnStatement.Expression, frame, SqlType.Int);
                    return Flow.Return;
                case PrintStatement print:
                    _writer.Info(0, SqlType.ToText(Evaluate(print.Expression, frame, SqlType.NVarCharMax) ?? ""), _serverName);
                    return Flow.Next;
                case RaiseErrorStatement raise:
                {
                    object first = Evaluate(raise.FirstParameter, frame, null);
                    int severity = Convert.ToInt32(Evaluate(raise.SecondParameter, frame, SqlType.Int));
                    int state = Convert.ToInt32(Evaluate(raise.ThirdParameter, frame, SqlType.Int));
                    string message = first is long number ? "Error " + number : SqlType.ToText(first);
                    int index = 0;
                    var values = raise.OptionalParameters.Select(p => Evaluate(p, frame, null)).ToList();
                    message = Regex.Replace(message, "%[-+ 0#]*[0-9]*[sdiuxXo]", m => index < values.Count ? SqlType.ToText(values[index++] ?? "(null)") : m.Value);
                    if (severity > 10)
                    {
                        throw new SqlServerError(first is long n ? (int)n : 50000, message, (byte)severity, (byte)Math.Max(state, 1));
                    }
                    _writer.Info(50000, message, _serverName);
                    return Flow.Next;
                }
                case ThrowStatement throwStatement:
                    if (throwStatement.ErrorNumber == null)
                    {
                        throw CaughtError ?? new SqlServerError(10704, "To rethrow an error, a THROW statement must be used inside a CATCH block.");
                    }
                    throw new SqlServerError(Convert.ToInt32(Evaluate(throwStatement.ErrorNumber, frame, SqlType.Int)), SqlType.ToText(Evaluate(throwStatement.Message, frame, SqlType.NVarCharMax)),
                        16, (byte)Convert.ToInt32(Evaluate(throwStatement.State, frame, SqlType.Int)));
                case TryCatchStatement tryCatch:
                    try
                    {
                        return RunList(tryCatch.TryStatements.Statements, frame);
                    }
                    catch (Exception ex) when (ex is SqlServerError || ex is SqliteException)
                    {
                        SqlServerError saved = CaughtError;
                        CaughtError = ex as SqlServerError ?? Map(ex);
                        LastError = CaughtError.Number;
                        try
                        {
                            return RunList(tryCatch.CatchStatements.Statements, frame);
                        }
                        finally
                        {
                            CaughtError = saved;
                        }
                    }
                case ExecuteStatement execute:
                    Execute(execute.ExecuteSpecification, frame);
                    return Flow.Next;
                case BeginTransactionStatement _:
                    BeginTransaction(_writer, null);
                    return Flow.Next;
                case CommitTransactionStatement _:
                    CommitTransaction(_writer);
                    return Flow.Next;
                case RollbackTransactionStatement rollback:
                {
                    string name = rollback.Name?.Identifier?.Value;
                    RollbackTransaction(_writer, name != null && TranCount > 0 && IsSavepoint(name) ? name : null);
                    return Flow.Next;
                }
                case SaveTransactionStatement save:
                    SaveTransaction(save.Name.Identifier?.Value ?? SqlType.ToText(Evaluate(save.Name.ValueExpression, frame, null)));
                    _savepoints.Add(save.Name.Identifier?.Value ?? "");
                    return Flow.Next;
                case PredicateSetStatement setOption:
                    if ((setOption.Options & SetOptions.NoCount) != 0) _noCount = setOption.IsOn;
                    if ((setOption.Options & SetOptions.FmtOnly) != 0) _fmtOnly = setOption.IsOn;
                    if ((setOption.Options & SetOptions.NoBrowsetable) != 0) _browse = setOption.IsOn;
                    return Flow.Next;
                case SetIdentityInsertStatement _:
                case SetTransactionIsolationLevelStatement _:
                case SetRowCountStatement _:
                case SetCommandStatement _:
                case SetStatisticsStatement _:
                case SetOffsetsStatement _:
                case SetTextSizeStatement _:
                case SetErrorLevelStatement _:
                case AlterTableConstraintModificationStatement _:
                case AlterDatabaseSetStatement _:
                    // Session and database options that SQLite has no counterpart for.
                    return Flow.Next;
                case UseStatement use:
                {
                    string old = DatabaseName;
                    DatabaseName = use.DatabaseName.Value;
                    _writer.EnvChange(1, DatabaseName, old);
                    return Flow.Next;
                }
                case CreateDatabaseStatement createDatabase:
                    if (!Catalog.AddDatabase(createDatabase.DatabaseName.Value))
                    {
                        throw new SqlServerError(1801, $"Database '{createDatabase.DatabaseName.Value}' already exists. Choose a different database name.");
                    }
                    return Flow.Next;
                case CheckpointStatement _:
                    Execute("PRAGMA wal_checkpoint(PASSIVE)");
                    return Flow.Next;
                case DbccStatement dbcc:
                    if (dbcc.Command == DbccCommand.CheckIdent && dbcc.Literals.Count > 0)
                    {
                        long? value = dbcc.Literals.Count > 2 ? Convert.ToInt64(Evaluate(dbcc.Literals[2].Value, frame, SqlType.BigInt)) : null;
                        if (dbcc.Literals.Count == 1 || dbcc.Literals[1].Value is ColumnReferenceExpression || Script(dbcc.Literals[1].Value).Equals("RESEED", StringComparison.OrdinalIgnoreCase))
                        {
                            _schema.Reseed(SqlType.ToText(Evaluate(dbcc.Literals[0].Value, frame, null)), value);
                        }
                    }
                    return Flow.Next;
                case WaitForStatement wait when wait.WaitForOption == WaitForOption.Delay:
                    Thread.Sleep(SqlType.ToDateTime(Evaluate(wait.Parameter, frame, null)).TimeOfDay);
                    return Flow.Next;
                default:
                    RunDefinition(statement, frame);
                    RowCount = 0L;
                    return Flow.Next;
            }
        }

        readonly HashSet<string> _savepoints = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        bool IsSavepoint(string name) => _savepoints.Contains(name);

        static string Script(TSqlFragment fragment) => Translator.Script(fragment);

        static BinaryExpressionType Kind(AssignmentKind kind)
        {
            switch (kind)
            {
                case AssignmentKind.AddEquals: return BinaryExpressionType.Add;
                case AssignmentKind.SubtractEquals: return BinaryExpressionType.Subtract;
                case AssignmentKind.MultiplyEquals: return BinaryExpressionType.Multiply;
                case AssignmentKind.DivideEquals: return BinaryExpressionType.Divide;
                case AssignmentKind.ModEquals: return BinaryExpressionType.Modulo;
                case AssignmentKind.BitwiseAndEquals: return BinaryExpressionType.BitwiseAnd;
                case AssignmentKind.BitwiseOrEquals: return BinaryExpressionType.BitwiseOr;
                default: return BinaryExpressionType.BitwiseXor;
            }
        }

        /// <summary>DDL statements, carried out by the schema builder.</summary>
        void RunDefinition(TSqlStatement statement, Frame frame)
        {
            switch (statement)
            {
                case CreateTableStatement create: _schema.CreateTable(create); break;
                case AlterTableAddTableElementStatement add: _schema.AlterTableAdd(add); break;
                case AlterTableDropTableElementStatement drop: _schema.AlterTableDrop(drop); break;
                case AlterTableAlterColumnStatement alter: _schema.AlterColumn(alter); break;
                case DropTableStatement drop: _schema.DropTable(drop); break;
                case TruncateTableStatement truncate: _schema.Truncate(truncate); break;
                case CreateIndexStatement index: _schema.CreateIndex(index); break;
                case DropIndexStatement drop: _schema.DropIndex(drop); break;
                case CreateOrAlterViewStatement view: _schema.CreateView(view, true); break;
                case AlterViewStatement view: _schema.CreateView(view, true); break;
                case CreateViewStatement view: _schema.CreateView(view, false); break;
                case DropViewStatement drop: _schema.DropObjects(drop.Objects, drop.IsIfExists, "view", "V"); break;
                case CreateSchemaStatement schema: Catalog.CreateSchema(schema.Name.Value); break;
                case DropSchemaStatement schema: Catalog.DropSchema(schema.Schema.BaseIdentifier.Value); break;
                case CreateOrAlterFunctionStatement function: _schema.CreateModule(function.Name, FunctionType(function), function, false, true); break;
                case AlterFunctionStatement function: _schema.CreateModule(function.Name, FunctionType(function), function, true, false); break;
                case CreateFunctionStatement function: _schema.CreateModule(function.Name, FunctionType(function), function, false, false); break;
                case CreateOrAlterProcedureStatement procedure: _schema.CreateModule(procedure.ProcedureReference.Name, "P", procedure, false, true); break;
                case AlterProcedureStatement procedure: _schema.CreateModule(procedure.ProcedureReference.Name, "P", procedure, true, false); break;
                case CreateProcedureStatement procedure: _schema.CreateModule(procedure.ProcedureReference.Name, "P", procedure, false, false); break;
                case DropFunctionStatement drop: _schema.DropObjects(drop.Objects, drop.IsIfExists, "function", "FN", "IF", "TF"); break;
                case DropProcedureStatement drop: _schema.DropObjects(drop.Objects, drop.IsIfExists, "procedure", "P"); break;
                case CreateTypeTableStatement tableType: _schema.CreateModule(tableType.Name, "TT", tableType, false, false); break;
                default: throw Translator.NotSupported(statement);
            }
            Catalog.Changed();
        }

        static string FunctionType(FunctionStatementBody function)
        {
            return function.ReturnType is ScalarFunctionReturnType ? "FN" : function.ReturnType is SelectFunctionReturnType ? "IF" : "TF";
        }

        Variable FindVariable(Frame frame, string name)
        {
            if (!frame.Variables.TryGetValue(name, out Variable variable))
            {
                throw new SqlServerError(137, $"Must declare the scalar variable \"{name}\".");
            }
            return variable;
        }

        /// <summary>Evaluates a scalar expression; the result is in storage form, converted to the target type if one is given.</summary>
        object Evaluate(ScalarExpression expression, Frame frame, SqlType target)
        {
            if (expression is VariableReference reference && !(target != null && FindVariable(frame, reference.Name).Type.Name != target.Name))
            {
                return FindVariable(frame, reference.Name).Value;
            }
            Translator translator = NewTranslator(frame);
            string sql = translator.Expression(expression, out SqlType type);
            if (target != null)
            {
                sql = translator.Coerce(sql, type, target);
            }
            object value;
            using (var command = Command("SELECT " + sql, translator, frame))
            {
                value = command.ExecuteScalar();
            }
            if (value == null || value is DBNull)
            {
                return null;
            }
            return target != null && target.Name != "sql_variant" ? target.ToStorage(value) : value;
        }

        bool Test(BooleanExpression predicate, Frame frame)
        {
            Translator translator = NewTranslator(frame);
            string sql = "SELECT CASE WHEN " + translator.Predicate(predicate) + " THEN 1 ELSE 0 END";
            using (var command = Command(sql, translator, frame))
            {
                return Convert.ToInt64(command.ExecuteScalar()) == 1;
            }
        }

        void Done(ushort command, long count, bool counted)
        {
            _writer.Done(_procDepth > 0 ? (byte)0xFF : (byte)0xFD, (ushort)(TdsWriter.DoneMore | (counted && !_noCount ? TdsWriter.DoneCount : 0)), command, count);
        }

        // ----- queries -----

        void RunSelect(SelectStatement select, Frame frame)
        {
            Translator translator = NewTranslator(frame);
            translator.BrowseMode = _browse;
            string sql = translator.Select(select, out List<ResultColumn> declared);
            if (select.Into != null)
            {
                if (_fmtOnly)
                {
                    return;
                }
                Catalog.Table table = _schema.CreateFromColumns(select.Into, declared);
                using (var command = Command("INSERT INTO " + Catalog.Quote(table.SqliteName) + " SELECT * FROM (" + sql + ")", translator, frame))
                {
                    long count = command.ExecuteNonQuery();
                    RowCount = count;
                    Done(TdsWriter.CmdSelect, count, true);
                }
                return;
            }
            bool assignment = declared.Any(c => c.AssignTo != null);
            if (_fmtOnly && !assignment)
            {
                sql = "SELECT * FROM (" + sql + ") LIMIT 0";
            }
            using (var command = Command(sql, translator, frame))
            using (var reader = command.ExecuteReader())
            {
                if (assignment)
                {
                    long rows = 0;
                    while (reader.Read())
                    {
                        rows++;
                        for (int i = 0; i < declared.Count; i++)
                        {
                            Variable variable = FindVariable(frame, declared[i].AssignTo);
                            object value = reader.GetValue(i);
                            variable.Value = value is DBNull ? null : variable.Type.ToStorage(value);
                        }
                    }
                    RowCount = rows;
                    return;
                }
                if (_browse && translator.SingleSource)
                {
                    foreach (ResultColumn column in declared.Where(c => c.Column != null && !c.Column.Nullable))
                    {
                        column.NotNull = true;
                    }
                }
                WriteResult(reader, declared, TdsWriter.CmdSelect, _browse);
            }
        }

        /// <summary>Sends a result set: metadata with the declared types (unknown ones from the values), then the rows.</summary>
        long WriteResult(SqliteDataReader reader, List<ResultColumn> declared, ushort commandType, bool browse)
        {
            bool hasRow = reader.Read();
            List<ResultColumn> columns = Bind(reader, declared, hasRow);
            _writer.ColumnMetadata(columns);
            if (browse)
            {
                _writer.BrowseInfo(columns);
            }
            long count = 0;
            var values = new object[columns.Count];
            while (hasRow)
            {
                for (int i = 0; i < columns.Count; i++)
                {
                    values[i] = columns[i].Type.FromStorage(reader.GetValue(i));
                }
                _writer.Row(columns, values);
                count++;
                hasRow = reader.Read();
            }
            RowCount = count;
            Done(commandType, count, true);
            return count;
        }

        static List<ResultColumn> Bind(SqliteDataReader reader, List<ResultColumn> declared, bool hasRow)
        {
            List<ResultColumn> columns;
            if (declared != null && !declared.Any(c => c.UnknownStar) && declared.Count == reader.FieldCount)
            {
                columns = declared.Select(c => new ResultColumn { Name = c.Name, Type = c.Type, Table = c.Table, Column = c.Column, Hidden = c.Hidden, NotNull = c.NotNull }).ToList();
            }
            else
            {
                columns = Enumerable.Range(0, reader.FieldCount).Select(i => new ResultColumn { Name = reader.GetName(i) }).ToList();
            }
            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].Type != null && columns[i].Type.Name != "unknown")
                {
                    continue;
                }
                object value = hasRow ? reader.GetValue(i) : DBNull.Value;
                if (!(value is DBNull))
                {
                    columns[i].Type = SqlType.OfValue(value);
                    continue;
                }
                string declaredType = reader.GetDataTypeName(i)?.ToUpperInvariant() ?? "";
                columns[i].Type = declaredType.Contains("INT") ? SqlType.Int : declaredType.Contains("REAL") ? SqlType.Float : declaredType.Contains("BLOB") ? SqlType.VarBinaryMax
                    : declaredType.Contains("NUMERIC") ? new SqlType("decimal", 0, 38, 10) : declaredType.Length == 0 ? SqlType.Int : SqlType.NVarCharMax;
            }
            return columns;
        }

        void RunModification(TSqlStatement statement, Frame frame)
        {
            if (_fmtOnly)
            {
                return;
            }
            UpdatableView.Rewrite(statement, Catalog);
            Translator translator = NewTranslator(frame);
            List<ResultColumn> output;
            Catalog.Table table;
            string sql;
            ushort kind;
            switch (statement)
            {
                case InsertStatement insert:
                    sql = translator.Insert(insert, out output, out table);
                    kind = TdsWriter.CmdInsert;
                    break;
                case UpdateStatement update:
                    sql = translator.Update(update, out output, out table);
                    kind = TdsWriter.CmdUpdate;
                    break;
                default:
                    sql = translator.Delete((DeleteStatement)statement, out output, out table);
                    kind = TdsWriter.CmdDelete;
                    break;
            }
            long count;
            using (var command = Command(sql, translator, frame))
            {
                try
                {
                    if (output != null)
                    {
                        using (var reader = command.ExecuteReader())
                        {
                            count = WriteResult(reader, output, kind, false);
                        }
                    }
                    else
                    {
                        count = command.ExecuteNonQuery();
                        Done(kind, count, true);
                    }
                }
                catch (SqliteException ex)
                {
                    throw Map(ex, table, kind);
                }
            }
            if (kind == TdsWriter.CmdInsert && count > 0 && table.IdentityColumn != null)
            {
                using (var command = Connection.CreateCommand())
                {
                    command.CommandText = "SELECT last_insert_rowid()";
                    LastIdentity = command.ExecuteScalar();
                }
            }
            RowCount = count;
        }

        // ----- EXEC and procedures -----

        void Execute(ExecuteSpecification specification, Frame frame)
        {
            switch (specification.ExecutableEntity)
            {
                case ExecutableStringList strings:
                {
                    string sql = string.Concat(strings.Strings.Select(s => SqlType.ToText(Evaluate(s, frame, null) ?? "")));
                    var inner = new Frame();
                    var options = (_noCount, _fmtOnly, _browse);
                    try
                    {
                        RunText(sql, inner);
                    }
                    finally
                    {
                        (_noCount, _fmtOnly, _browse) = options;
                        DropTableVariables(inner);
                    }
                    return;
                }
                case ExecutableProcedureReference procedure:
                {
                    SchemaObjectName name = procedure.ProcedureReference?.ProcedureReference?.Name;
                    string procedureName = name != null ? name.BaseIdentifier.Value : SqlType.ToText(Evaluate(procedure.ProcedureReference.ProcedureVariable, frame, null));
                    var arguments = new List<Argument>();
                    foreach (ExecuteParameter parameter in procedure.Parameters)
                    {
                        var argument = new Argument { Name = parameter.Variable?.Name, Output = parameter.IsOutput };
                        if (parameter.ParameterValue is DefaultLiteral)
                        {
                            argument.IsDefault = true;
                        }
                        else if (parameter.ParameterValue is VariableReference reference)
                        {
                            Variable variable = FindVariable(frame, reference.Name);
                            argument.Type = variable.Type;
                            argument.Value = variable.Type.FromStorage(variable.Value);
                            argument.CallerVariable = reference.Name;
                        }
                        else
                        {
                            Translator translator = NewTranslator(frame);
                            translator.Expression(parameter.ParameterValue, out SqlType type);
                            object value = Evaluate(parameter.ParameterValue, frame, null);
                            argument.Type = type ?? (value == null ? SqlType.NVarCharMax : SqlType.OfValue(value));
                            argument.Value = value == null ? null : argument.Type.FromStorage(value);
                        }
                        arguments.Add(argument);
                    }
                    int status = CallProcedure(procedureName, arguments, false);
                    foreach (Argument argument in arguments.Where(a => a.Output && a.CallerVariable != null))
                    {
                        Variable variable = FindVariable(frame, argument.CallerVariable);
                        variable.Value = variable.Type.ToStorage(argument.Value);
                    }
                    if (specification.Variable != null)
                    {
                        FindVariable(frame, specification.Variable.Name).Value = (long)status;
                    }
                    return;
                }
                default:
                    throw Translator.NotSupported(specification);
            }
        }

        /// <summary>Runs a procedure with its arguments; output arguments get their final values. Returns the return status.</summary>
        int CallProcedure(string name, List<Argument> arguments, bool rpc)
        {
            switch (name.ToLowerInvariant().Replace("[", "").Replace("]", "").Replace("dbo.", "").Replace("sys.", ""))
            {
                case "sp_executesql":
                {
                    string statement = Text(arguments, 0);
                    return RunParameterized(Text(arguments, 1), statement, arguments.Skip(2).ToList());
                }
                case "sp_prepexec":
                case "sp_prepare":
                {
                    int handle = _nextHandle++;
                    _prepared[handle] = (Text(arguments, 1), Text(arguments, 2));
                    arguments[0].Value = handle;
                    arguments[0].Type = SqlType.Int;
                    return name == "sp_prepare" ? 0 : RunParameterized(Text(arguments, 1), Text(arguments, 2), arguments.Skip(3).ToList());
                }
                case "sp_execute":
                {
                    int handle = Convert.ToInt32(arguments[0].Value);
                    if (!_prepared.TryGetValue(handle, out var prepared))
                    {
                        throw new SqlServerError(8179, $"Could not find prepared statement with handle {handle}.");
                    }
                    return RunParameterized(prepared.Definitions, prepared.Statement, arguments.Skip(1).ToList());
                }
                case "sp_unprepare":
                    _prepared.Remove(Convert.ToInt32(arguments[0].Value));
                    return 0;
                case "sp_spaceused":
                    if (Text(arguments, 0) != null)
                    {
                        SpaceUsed(Text(arguments, 0));
                        return 0;
                    }
                    SpaceUsed();
                    return 0;
                case "sp_rename":
                    Rename(Text(arguments, 0), Text(arguments, 1), arguments.Count > 2 ? Text(arguments, 2) : null);
                    return 0;
            }
            var parser = new TSql160Parser(true);
            SchemaObjectName objectName = parser.ParseSchemaObjectName(new StringReader(name), out _);
            Catalog.CatalogObject procedure = objectName == null ? null : Catalog.FindObject(objectName.SchemaIdentifier?.Value ?? "dbo", objectName.BaseIdentifier.Value);
            if (procedure == null || procedure.Type != "P")
            {
                throw new SqlServerError(2812, $"Could not find stored procedure '{name}'.");
            }
            var definition = (ProcedureStatementBody)Translator.ParseModule(procedure.Definition);
            var frame = new Frame();
            Bind(definition.Parameters, arguments, frame, procedure.Name);
            _procDepth++;
            var options = (_noCount, _fmtOnly, _browse);
            try
            {
                RunList(definition.StatementList?.Statements ?? new List<TSqlStatement>(), frame);
            }
            finally
            {
                (_noCount, _fmtOnly, _browse) = options;
                _procDepth--;
                DropTableVariables(frame);
            }
            CopyOutputs(arguments, frame);
            return frame.ReturnValue == null ? 0 : Convert.ToInt32(frame.ReturnValue);
        }

        static string Text(List<Argument> arguments, int index)
        {
            return index < arguments.Count && arguments[index].Value != null ? SqlType.ToText(arguments[index].Value) : null;
        }

        /// <summary>sp_executesql and prepared statements: the statement text run with the declared parameters.</summary>
        int RunParameterized(string definitions, string statement, List<Argument> arguments)
        {
            if (statement == null)
            {
                throw new SqlServerError(8144, "Procedure or function has too many arguments specified.");
            }
            var frame = new Frame();
            IList<ProcedureParameter> parameters = new List<ProcedureParameter>();
            if (!string.IsNullOrWhiteSpace(definitions))
            {
                var parsed = (ProcedureStatementBody)Translator.ParseModule("CREATE PROCEDURE __ss_parameters " + definitions + " AS RETURN");
                parameters = parsed.Parameters;
            }
            Bind(parameters, arguments, frame, "sp_executesql");
            foreach (Argument argument in arguments.Where(a => a.Name != null && !frame.Variables.ContainsKey(a.Name)))
            {
                frame.Variables[argument.Name] = new Variable { Type = argument.Type, Value = argument.Type.ToStorage(argument.Value) };
            }
            var options = (_noCount, _fmtOnly, _browse);
            try
            {
                RunText(statement, frame);
            }
            finally
            {
                // SET options made inside dynamic SQL end with it, as in SQL Server.
                (_noCount, _fmtOnly, _browse) = options;
                DropTableVariables(frame);
            }
            CopyOutputs(arguments, frame);
            return 0;
        }

        void Bind(IList<ProcedureParameter> parameters, List<Argument> arguments, Frame frame, string procedure)
        {
            for (int i = 0; i < parameters.Count; i++)
            {
                ProcedureParameter parameter = parameters[i];
                string name = parameter.VariableName.Value;
                SqlType type = SqlType.From(parameter.DataType);
                Argument argument = arguments.FirstOrDefault(a => a.Name != null && a.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    ?? (i < arguments.Count && arguments[i].Name == null ? arguments[i] : null);
                var variable = new Variable { Type = type };
                if (argument != null && !argument.IsDefault)
                {
                    variable.Value = type.ToStorage(argument.Value);
                    argument.Name = argument.Name ?? name;
                }
                else if (parameter.Value != null)
                {
                    variable.Value = Evaluate(parameter.Value, frame, type);
                }
                else if (parameter.Modifier != ParameterModifier.Output)
                {
                    throw new SqlServerError(201, $"Procedure or function '{procedure}' expects parameter '{name}', which was not supplied.");
                }
                frame.Variables[name] = variable;
            }
        }

        static void CopyOutputs(List<Argument> arguments, Frame frame)
        {
            foreach (Argument argument in arguments.Where(a => a.Output && a.Name != null))
            {
                if (frame.Variables.TryGetValue(argument.Name, out Variable variable))
                {
                    argument.Value = argument.Type.FromStorage(variable.Type.FromStorage(variable.Value));
                }
            }
        }

        long Pragma(string name)
        {
            using (var command = Connection.CreateCommand())
            {
                command.CommandText = "PRAGMA " + name;
                return Convert.ToInt64(command.ExecuteScalar());
            }
        }

        /// <summary>sp_spaceused for the database: its size and the space in use, from SQLite's page counts.</summary>
        void SpaceUsed()
        {
            long pageSize = Pragma("page_size");
            long pages = Pragma("page_count");
            long free = Pragma("freelist_count");
            var text = new SqlType("varchar", 18);
            var first = new List<ResultColumn>
            {
                new ResultColumn { Name = "database_name", Type = SqlType.SysName },
                new ResultColumn { Name = "database_size", Type = text },
                new ResultColumn { Name = "unallocated space", Type = text },
            };
            _writer.ColumnMetadata(first);
            _writer.Row(first, new object[] { DatabaseName, (pages * pageSize / 1048576.0).ToString("0.00", CultureInfo.InvariantCulture) + " MB", (free * pageSize / 1048576.0).ToString("0.00", CultureInfo.InvariantCulture) + " MB" });
            Done(TdsWriter.CmdSelect, 1, true);
            var second = new List<ResultColumn>
            {
                new ResultColumn { Name = "reserved", Type = text },
                new ResultColumn { Name = "data", Type = text },
                new ResultColumn { Name = "index_size", Type = text },
                new ResultColumn { Name = "unused", Type = text },
            };
            long used = (pages - free) * pageSize / 1024;
            _writer.ColumnMetadata(second);
            _writer.Row(second, new object[] { used + " KB", used + " KB", "0 KB", free * pageSize / 1024 + " KB" });
            Done(TdsWriter.CmdSelect, 1, true);
        }

        /// <summary>sp_spaceused for a table: its rows and the space its data takes, as the 8 KB pages its stored values fill.</summary>
        void SpaceUsed(string objectName)
        {
            SchemaObjectName name = new TSql160Parser(true).ParseSchemaObjectName(new StringReader(objectName), out _);
            Catalog.Table table = Catalog.Find(name.SchemaIdentifier?.Value, name.BaseIdentifier.Value)
                ?? throw new SqlServerError(15009, $"The object '{objectName}' does not exist in database '{DatabaseName}' or is invalid for this operation.");
            long rows, data;
            using (var command = Connection.CreateCommand())
            {
                command.CommandText = "SELECT count(*), ifnull(sum(" + string.Join(" + ", table.Columns.Select(c => "ifnull(length(CAST(" + Catalog.Quote(c.Name) + " AS BLOB)), 0)")) +
                    "), 0) FROM " + Catalog.Quote(table.SqliteName);
                using (var reader = command.ExecuteReader())
                {
                    reader.Read();
                    rows = reader.GetInt64(0);
                    data = (reader.GetInt64(1) + 8191) / 8192 * 8;
                }
            }
            var text = new SqlType("varchar", 18);
            var columns = new List<ResultColumn>
            {
                new ResultColumn { Name = "name", Type = SqlType.SysName },
                new ResultColumn { Name = "rows", Type = new SqlType("char", 20) },
                new ResultColumn { Name = "reserved", Type = text },
                new ResultColumn { Name = "data", Type = text },
                new ResultColumn { Name = "index_size", Type = text },
                new ResultColumn { Name = "unused", Type = text },
            };
            _writer.ColumnMetadata(columns);
            _writer.Row(columns, new object[] { table.Name, rows.ToString(CultureInfo.InvariantCulture), data + " KB", data + " KB", "0 KB", "0 KB" });
            Done(TdsWriter.CmdSelect, 1, true);
        }

        /// <summary>sp_rename of a table ('table') or of a column ('table.column', 'COLUMN').</summary>
        void Rename(string objectName, string newName, string kind)
        {
            var parser = new TSql160Parser(true);
            if (kind != null && kind.Equals("COLUMN", StringComparison.OrdinalIgnoreCase))
            {
                int dot = objectName.LastIndexOf('.');
                SchemaObjectName tableName = parser.ParseSchemaObjectName(new StringReader(objectName.Substring(0, dot)), out _);
                Catalog.Table table = Catalog.Find(tableName.SchemaIdentifier?.Value, tableName.BaseIdentifier.Value) ?? throw new SqlServerError(15248, "Either the parameter @objname is ambiguous or the claimed @objtype (COLUMN) is wrong.");
                string columnName = objectName.Substring(dot + 1).Trim('[', ']');
                Catalog.Column column = table.Find(columnName) ?? throw new SqlServerError(15248, "Either the parameter @objname is ambiguous or the claimed @objtype (COLUMN) is wrong.");
                Execute("ALTER TABLE " + Catalog.Quote(table.SqliteName) + " RENAME COLUMN " + Catalog.Quote(column.Name) + " TO " + Catalog.Quote(newName));
                foreach (Catalog.Index index in table.Indexes)
                {
                    index.Columns = index.Columns.Select(c => c.Equals(column.Name, StringComparison.OrdinalIgnoreCase) ? newName : c).ToList();
                }
                foreach (Catalog.ForeignKey key in table.ForeignKeys)
                {
                    key.Columns = key.Columns.Select(c => c.Equals(column.Name, StringComparison.OrdinalIgnoreCase) ? newName : c).ToList();
                }
                column.Name = newName;
                Catalog.Save(table);
                return;
            }
            SchemaObjectName name = parser.ParseSchemaObjectName(new StringReader(objectName), out _);
            Catalog.Table renamed = Catalog.Find(name.SchemaIdentifier?.Value, name.BaseIdentifier.Value);
            if (renamed == null || renamed.Type != "U")
            {
                throw new SqlServerError(15248, "Either the parameter @objname is ambiguous or the claimed @objtype (OBJECT) is wrong.");
            }
            string oldSqlite = renamed.SqliteName;
            Execute("ALTER TABLE " + Catalog.Quote(oldSqlite) + " RENAME TO " + Catalog.Quote(Catalog.SqliteName(renamed.Schema, newName)));
            using (var command = Connection.CreateCommand())
            {
                command.CommandText = "UPDATE __ss_objects SET name = @name WHERE object_id = @id; UPDATE __ss_foreign_keys SET referenced_name = @name WHERE referenced_name = @old AND referenced_schema = @schema; UPDATE main.sqlite_sequence SET name = @new WHERE name = @oldSqlite";
                command.Parameters.AddWithValue("@name", newName);
                command.Parameters.AddWithValue("@id", renamed.ObjectId);
                command.Parameters.AddWithValue("@old", renamed.Name);
                command.Parameters.AddWithValue("@schema", renamed.Schema);
                command.Parameters.AddWithValue("@new", Catalog.SqliteName(renamed.Schema, newName));
                command.Parameters.AddWithValue("@oldSqlite", oldSqlite);
                command.ExecuteNonQuery();
            }
            Catalog.Changed();
        }

        void DropTableVariables(Frame frame)
        {
            foreach (string name in frame.TableVariables)
            {
                Catalog.Table table = Catalog.Find(null, name);
                if (table != null)
                {
                    try
                    {
                        _schema.DropTable(table);
                    }
                    catch (SqliteException)
                    {
                        Catalog.RemoveTemp(name);
                    }
                }
            }
            frame.TableVariables.Clear();
        }

        // ----- errors -----

        SqlServerError Map(Exception exception, Catalog.Table table = null, ushort kind = 0)
        {
            if (exception is SqlServerError error)
            {
                return error;
            }
            if (!(exception is SqliteException ex))
            {
                return new SqlServerError(50000, exception.Message);
            }
            string message = ex.Message;
            int quote = message.IndexOf('\'');
            string detail = quote >= 0 ? message.Substring(quote + 1).TrimEnd('.', '\'') : message;
            string verb = kind == TdsWriter.CmdInsert ? "INSERT" : kind == TdsWriter.CmdUpdate ? "UPDATE" : kind == TdsWriter.CmdDelete ? "DELETE" : "statement";
            string tableName = table == null ? "" : table.Schema + "." + table.Name;
            switch (ex.SqliteExtendedErrorCode)
            {
                case 1555:
                case 2067:
                {
                    string[] columns = detail.Substring(detail.IndexOf(':') + 1).Split(',').Select(c => c.Trim()).Select(c => c.Substring(c.LastIndexOf('.') + 1)).ToArray();
                    Catalog.Index index = table?.Indexes.FirstOrDefault(i => i.Columns.Count == columns.Length && i.Columns.All(c => columns.Contains(c, StringComparer.OrdinalIgnoreCase)));
                    if (index != null && !index.Constraint)
                    {
                        return new SqlServerError(2601, $"Cannot insert duplicate key row in object '{tableName}' with unique index '{index.Name}'.", 14);
                    }
                    string constraint = index?.Name ?? table?.PrimaryKey?.Name ?? "PRIMARY";
                    return new SqlServerError(2627, $"Violation of {(index == null || index.PrimaryKey ? "PRIMARY KEY" : "UNIQUE KEY")} constraint '{constraint}'. Cannot insert duplicate key in object '{tableName}'.", 14);
                }
                case 1299:
                {
                    string column = detail.Substring(detail.LastIndexOf('.') + 1);
                    return new SqlServerError(515, $"Cannot insert the value NULL into column '{column}', table '{DatabaseName}.{tableName}'; column does not allow nulls. {verb} fails.", 16, 2);
                }
                case 787:
                    return new SqlServerError(547, $"The {verb} statement conflicted with a FOREIGN KEY constraint. The conflict occurred in database \"{DatabaseName}\", table \"{tableName}\".", 16, 0);
                case 275:
                    if (detail.Contains("__length_"))
                    {
                        return new SqlServerError(8152, "String or binary data would be truncated.", 16, 14);
                    }
                    return new SqlServerError(547, $"The {verb} statement conflicted with the CHECK constraint \"{detail.Substring(detail.IndexOf(':') + 1).Trim()}\". The conflict occurred in database \"{DatabaseName}\", table \"{tableName}\".", 16, 0);
            }
            if (ex.SqliteErrorCode == 5 || ex.SqliteErrorCode == 6)
            {
                return new SqlServerError(1222, "Lock request time out period exceeded.", 16, 56);
            }
            if (detail.StartsWith("no such table: "))
            {
                return new SqlServerError(208, $"Invalid object name '{detail.Substring(15)}'.");
            }
            if (detail.StartsWith("no such column: "))
            {
                return new SqlServerError(207, $"Invalid column name '{detail.Substring(16).Substring(detail.Substring(16).LastIndexOf('.') + 1).Trim('"', '`')}'.");
            }
            if (detail.Contains("ambiguous column name"))
            {
                return new SqlServerError(209, $"Ambiguous column name '{detail.Substring(detail.IndexOf(':') + 1).Trim()}'.");
            }
            return new SqlServerError(50000, "SQLite: " + detail);
        }
    }
}
