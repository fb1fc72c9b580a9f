// SQL Server stand-in: a declared SQL Server data type (int, nvarchar(50), decimal(18,2), ...), how its
// values are stored in SQLite and how they are given back to the client as the .NET type SqlClient expects.
using System;
using System.Globalization;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServer
{
    public sealed class SqlType
    {
        /// <summary>Format in which every date/time value is stored, so that text comparison orders them.</summary>
        public const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";

        public static readonly SqlType Int = new SqlType("int");
        public static readonly SqlType BigInt = new SqlType("bigint");
        public static readonly SqlType SmallInt = new SqlType("smallint");
        public static readonly SqlType TinyInt = new SqlType("tinyint");
        public static readonly SqlType Bit = new SqlType("bit");
        public static readonly SqlType Float = new SqlType("float");
        public static readonly SqlType DateTime = new SqlType("datetime");
        public static readonly SqlType Date = new SqlType("date");
        public static readonly SqlType UniqueIdentifier = new SqlType("uniqueidentifier");
        public static readonly SqlType NVarCharMax = new SqlType("nvarchar", -1);
        public static readonly SqlType VarBinaryMax = new SqlType("varbinary", -1);
        public static readonly SqlType SysName = new SqlType("nvarchar", 128);
        public static readonly SqlType Variant = new SqlType("sql_variant");
        public static readonly SqlType Identity = new SqlType("numeric", 0, 38, 0);

        public SqlType(string name, int length = 0, int precision = 0, int scale = 0)
        {
            Name = name;
            Length = length;
            Precision = precision;
            Scale = scale;
        }

        /// <summary>Lower-case SQL Server type name.</summary>
        public string Name { get; }

        /// <summary>Characters of a (n)(var)char, bytes of a (var)binary, -1 for max, 0 where it has none.</summary>
        public int Length { get; }

        public int Precision { get; }

        public int Scale { get; }

        public bool IsInteger => Name == "int" || Name == "bigint" || Name == "smallint" || Name == "tinyint";

        public bool IsExactNumeric => IsInteger || Name == "decimal" || Name == "numeric" || Name == "money" || Name == "smallmoney";

        public bool IsNumeric => IsExactNumeric || Name == "float" || Name == "real" || Name == "bit";

        public bool IsText => Name == "nvarchar" || Name == "varchar" || Name == "nchar" || Name == "char" || Name == "ntext" || Name == "text" || Name == "xml";

        public bool IsUnicode => Name == "nvarchar" || Name == "nchar" || Name == "ntext" || Name == "xml";

        public bool IsDateTime => Name == "datetime" || Name == "smalldatetime" || Name == "datetime2" || Name == "date" || Name == "datetimeoffset";

        public bool IsBinary => Name == "varbinary" || Name == "binary" || Name == "image" || Name == "timestamp" || Name == "rowversion";

        /// <summary>The declared SQLite type, which sets the column's affinity.</summary>
        public string StorageType
        {
            get
            {
                if (IsInteger || Name == "bit")
                {
                    return "INTEGER";
                }
                if (Name == "float" || Name == "real")
                {
                    return "REAL";
                }
                if (IsExactNumeric)
                {
                    return "NUMERIC";
                }
                if (IsBinary)
                {
                    return "BLOB";
                }
                return Name == "sql_variant" ? "" : "TEXT";
            }
        }

        /// <summary>Byte length the catalog reports (sys.columns.max_length, COL_LENGTH).</summary>
        public int MaxLength
        {
            get
            {
                switch (Name)
                {
                    case "bigint": case "float": case "datetime": case "money": case "timestamp": case "rowversion": return 8;
                    case "int": case "real": case "smalldatetime": case "smallmoney": return 4;
                    case "smallint": return 2;
                    case "tinyint": case "bit": return 1;
                    case "date": return 3;
                    case "time": return 5;
                    case "datetime2": return 8;
                    case "datetimeoffset": return 10;
                    case "uniqueidentifier": return 16;
                    case "decimal": case "numeric": return Precision <= 9 ? 5 : Precision <= 19 ? 9 : Precision <= 28 ? 13 : 17;
                    case "ntext": case "text": case "image": return 16;
                    case "xml": return -1;
                    case "sql_variant": return 8016;
                }
                if (Length < 0)
                {
                    return -1;
                }
                return IsUnicode ? Length * 2 : Length;
            }
        }

        public override string ToString()
        {
            if (Name == "decimal" || Name == "numeric")
            {
                return $"{Name}({Precision},{Scale})";
            }
            if ((IsText && Name != "ntext" && Name != "text" && Name != "xml") || Name == "varbinary" || Name == "binary")
            {
                return $"{Name}({(Length < 0 ? "max" : Length.ToString(CultureInfo.InvariantCulture))})";
            }
            if ((Name == "datetime2" || Name == "time" || Name == "datetimeoffset") && Scale != 7)
            {
                return $"{Name}({Scale})";
            }
            return Name;
        }

        /// <summary>Reads a type written by <see cref="ToString"/> or by hand ("nvarchar(50)", "decimal(18, 2)").</summary>
        public static SqlType Parse(string text)
        {
            text = text.Trim().ToLowerInvariant();
            int open = text.IndexOf('(');
            string name = open < 0 ? text : text.Substring(0, open).Trim();
            int a = -2, b = -2;
            if (open >= 0)
            {
                string[] parts = text.Substring(open + 1, text.LastIndexOf(')') - open - 1).Split(',');
                a = parts[0].Trim() == "max" ? -1 : int.Parse(parts[0].Trim(), CultureInfo.InvariantCulture);
                if (parts.Length > 1)
                {
                    b = int.Parse(parts[1].Trim(), CultureInfo.InvariantCulture);
                }
            }
            return Make(name, a, b);
        }

        /// <summary>Builds a type from its name and up to two arguments (-2 = not given, -1 = max).</summary>
        public static SqlType Make(string name, int a, int b)
        {
            switch (name)
            {
                case "integer": name = "int"; break;
                case "rowversion": name = "timestamp"; break;
                case "dec": name = "decimal"; break;
                case "character": name = "char"; break;
                case "double precision": name = "float"; break;
                case "national character varying": case "national char varying": name = "nvarchar"; break;
                case "sysname": return SysName;
            }
            switch (name)
            {
                case "decimal":
                case "numeric":
                    return new SqlType(name, 0, a < 0 ? 18 : a, b < 0 ? 0 : b);
                case "money":
                    return new SqlType(name, 0, 19, 4);
                case "smallmoney":
                    return new SqlType(name, 0, 10, 4);
                case "float":
                    return a > 0 && a <= 24 ? new SqlType("real") : new SqlType("float");
                case "varchar":
                case "nvarchar":
                case "char":
                case "nchar":
                case "varbinary":
                case "binary":
                    return new SqlType(name, a == -2 ? 30 : a);
                case "ntext":
                case "text":
                case "image":
                case "xml":
                    return new SqlType(name, -1);
                case "datetime2":
                case "time":
                case "datetimeoffset":
                    return new SqlType(name, 0, 0, a < 0 ? 7 : a);
                case "timestamp":
                    return new SqlType(name, 8);
                default:
                    return new SqlType(name);
            }
        }

        /// <summary>The type a ScriptDom data type reference names.</summary>
        public static SqlType From(DataTypeReference dataType, bool inCast = false)
        {
            string name = dataType.Name.BaseIdentifier.Value.ToLowerInvariant();
            int a = -2, b = -2;
            if (dataType is ParameterizedDataTypeReference parameterized)
            {
                if (parameterized.Parameters.Count > 0)
                {
                    a = parameterized.Parameters[0] is MaxLiteral ? -1 : int.Parse(parameterized.Parameters[0].Value, CultureInfo.InvariantCulture);
                }
                if (parameterized.Parameters.Count > 1)
                {
                    b = int.Parse(parameterized.Parameters[1].Value, CultureInfo.InvariantCulture);
                }
            }
            if (!inCast && (name == "char" || name == "nchar" || name == "varchar" || name == "nvarchar" || name == "binary" || name == "varbinary") && a == -2)
            {
                a = 1;
            }
            return Make(name, a, b);
        }

        /// <summary>Turns a .NET value (a parameter, a computed value) into the value stored in SQLite for this type.</summary>
        public object ToStorage(object value)
        {
            if (value == null || value is DBNull)
            {
                return DBNull.Value;
            }
            try
            {
                if (IsInteger || Name == "bit")
                {
                    switch (value)
                    {
                        case bool flag: return flag ? 1L : 0L;
                        case string text:
                            text = text.Trim();
                            if (text.Length == 0 && Name != "bit")
                            {
                                return 0L; // SQL Server turns an empty or blank string into the integer 0
                            }
                            if (Name == "bit" && bool.TryParse(text, out bool parsed))
                            {
                                return parsed ? 1L : 0L;
                            }
                            long integer = (long)decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
                            return Name == "bit" ? (integer != 0 ? 1L : 0L) : integer;
                        case double real: return Name == "bit" ? (real != 0 ? 1L : 0L) : (long)Math.Truncate(real);
                        case decimal exact: return Name == "bit" ? (exact != 0 ? 1L : 0L) : (long)decimal.Truncate(exact);
                        case byte[] bytes: return (long)bytes.Length == 0 ? 0L : ToStorage(BytesToLong(bytes));
                        default:
                            long number = Convert.ToInt64(value, CultureInfo.InvariantCulture);
                            return Name == "bit" ? (number != 0 ? 1L : 0L) : number;
                    }
                }
                if (Name == "float" || Name == "real")
                {
                    return value is string s ? double.Parse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture) : Convert.ToDouble(value, CultureInfo.InvariantCulture);
                }
                if (IsExactNumeric)
                {
                    decimal exact = value is string s ? decimal.Parse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture)
                        : value is double d ? (decimal)d : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                    exact = Math.Round(exact, Scale, MidpointRounding.AwayFromZero);
                    if (exact == decimal.Truncate(exact) && exact >= long.MinValue && exact <= long.MaxValue)
                    {
                        return (long)exact;
                    }
                    return (double)exact;
                }
                if (Name == "datetime")
                {
                    return FormatDateTime(RoundToDateTime(ToDateTime(value)));
                }
                if (Name == "smalldatetime")
                {
                    DateTime date = ToDateTime(value);
                    return FormatDateTime(date.Date.AddMinutes(Math.Round(date.TimeOfDay.TotalMinutes)));
                }
                if (IsDateTime || Name == "time")
                {
                    return FormatDateTime(ToDateTime(value));
                }
                if (Name == "uniqueidentifier")
                {
                    Guid guid = value is Guid g ? g : value is byte[] bytes ? new Guid(bytes) : Guid.Parse(value.ToString().Trim());
                    return guid.ToString("D").ToUpperInvariant();
                }
                if (IsBinary)
                {
                    switch (value)
                    {
                        case byte[] bytes: return bytes;
                        case string text: return (IsUnicode ? Encoding.Unicode : Encoding.Unicode).GetBytes(text);
                        case long number: return LongToBytes(number, MaxLength > 0 ? Math.Min(MaxLength, 8) : 8);
                        case Guid guid: return guid.ToByteArray();
                        default: return Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                    }
                }
                if (IsText)
                {
                    string text = ToText(value);
                    if (Name == "char" || Name == "nchar")
                    {
                        text = Length > 0 && text.Length < Length ? text.PadRight(Length) : text;
                    }
                    return text;
                }
                return value is bool b ? (b ? 1L : 0L) : value is DateTime dt ? FormatDateTime(dt) : value is Guid id ? id.ToString("D").ToUpperInvariant() : value;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                string shown = value is string str ? str : Convert.ToString(value, CultureInfo.InvariantCulture);
                if (IsDateTime)
                {
                    throw new SqlServerError(241, $"Conversion failed when converting date and/or time from character string.");
                }
                if (Name == "uniqueidentifier")
                {
                    throw new SqlServerError(8169, "Conversion failed when converting from a character string to uniqueidentifier.");
                }
                throw new SqlServerError(245, $"Conversion failed when converting the value '{shown}' to data type {Name}.");
            }
        }

        /// <summary>Turns a stored SQLite value into the .NET value that SqlClient hands the caller for this type.</summary>
        public object FromStorage(object value)
        {
            if (value == null || value is DBNull)
            {
                return DBNull.Value;
            }
            object stored = ToStorage(value);
            switch (Name)
            {
                case "bigint": return (long)stored;
                case "int": return (int)(long)stored;
                case "smallint": return (short)(long)stored;
                case "tinyint": return (byte)(long)stored;
                case "bit": return (long)stored != 0;
                case "float": return (double)stored;
                case "real": return (float)(double)stored;
                case "decimal": case "numeric": case "money": case "smallmoney":
                    return Math.Round(stored is long l ? l : (decimal)(double)stored, Scale, MidpointRounding.AwayFromZero);
                case "uniqueidentifier": return Guid.Parse((string)stored);
                case "time": return ToDateTime(stored).TimeOfDay;
                case "date": return ToDateTime(stored).Date;
                case "datetimeoffset": return new DateTimeOffset(ToDateTime(stored), TimeSpan.Zero);
                case "sql_variant": return value;
            }
            if (IsDateTime)
            {
                return ToDateTime(stored);
            }
            return stored;
        }

        /// <summary>SQL Server's datetime keeps time in 1/300 second steps; values are kept on that grid so that they
        /// compare equal after a round trip through the client.</summary>
        public static DateTime RoundToDateTime(DateTime value)
        {
            long steps = (long)Math.Round(value.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond, MidpointRounding.AwayFromZero);
            return value.Date.AddTicks(steps * TimeSpan.TicksPerSecond / 300);
        }

        public static string FormatDateTime(DateTime value)
        {
            return value.ToString(DateTimeFormat, CultureInfo.InvariantCulture);
        }

        static readonly string[] DateFormats =
        {
            DateTimeFormat, "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF",
            "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyyMMdd HH:mm:ss.FFF", "MM/dd/yyyy", "MM/dd/yyyy HH:mm:ss",
            "M/d/yyyy", "M/d/yyyy H:mm:ss", "M/d/yyyy h:mm:ss tt", "MMM d yyyy h:mmtt", "MMM d yyyy", "HH:mm:ss", "HH:mm:ss.FFFFFFF", "HH:mm"
        };

        /// <summary>Reads a date/time from a stored value or a literal, the way SQL Server converts strings to datetime.</summary>
        public static DateTime ToDateTime(object value)
        {
            switch (value)
            {
                case DateTime dateTime: return dateTime;
                case DateTimeOffset offset: return offset.DateTime;
                case TimeSpan time: return new DateTime(1900, 1, 1).Add(time);
                case long days: return new DateTime(1900, 1, 1).AddDays(days);
                case double days: return new DateTime(1900, 1, 1).AddDays(days);
                case decimal days: return new DateTime(1900, 1, 1).AddDays((double)days);
            }
            string text = Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
            text = System.Text.RegularExpressions.Regex.Replace(text, @"\s+", " ");
            if (System.DateTime.TryParseExact(text, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out DateTime parsed))
            {
                if (text.Length <= 16 && text.Contains(':') && !text.Contains('-') && !text.Contains('/') && text.IndexOf(' ') < 0)
                {
                    return new DateTime(1900, 1, 1).Add(parsed.TimeOfDay);
                }
                return parsed;
            }
            if (DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out DateTimeOffset withOffset))
            {
                return withOffset.DateTime;
            }
            return System.DateTime.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>The text SQL Server gives a value converted to a character type.</summary>
        public static string ToText(object value)
        {
            switch (value)
            {
                case string text: return text;
                case double real: return real.ToString("R", CultureInfo.InvariantCulture);
                case bool flag: return flag ? "1" : "0";
                case DateTime dateTime: return FormatDateTime(dateTime);
                case Guid guid: return guid.ToString("D").ToUpperInvariant();
                case byte[] bytes: return Encoding.Unicode.GetString(bytes);
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>The type a stored value has when nothing declared it (an untyped expression).</summary>
        public static SqlType OfValue(object value)
        {
            switch (value)
            {
                case long number: return number >= int.MinValue && number <= int.MaxValue ? Int : BigInt;
                case double _: return Float;
                case byte[] _: return VarBinaryMax;
                default: return NVarCharMax;
            }
        }

        static long BytesToLong(byte[] bytes)
        {
            long result = 0;
            foreach (byte b in bytes)
            {
                result = (result << 8) | b;
            }
            return result;
        }

        static byte[] LongToBytes(long value, int count)
        {
            byte[] bytes = new byte[count];
            for (int i = count - 1; i >= 0; i--)
            {
                bytes[i] = (byte)value;
                value >>= 8;
            }
            return bytes;
        }
    }
}
