// SQL Server stand-in: SQL Server's built-in functions (GETDATE, DATEADD, CHARINDEX, CONVERT, SERVERPROPERTY...),
// its case-insensitive collation and the session's state functions (@@ROWCOUNT, SCOPE_IDENTITY()...), registered
// on each SQLite connection so that the translated statements can call them.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServer
{
    public static class SqlFunctions
    {
        /// <summary>Name of the collation every text column is declared with (case-insensitive, trailing blanks ignored).</summary>
        public const string Collation = "CI_AS";

        public const string ProductVersion = "15.0.2000.5";

        static readonly ConcurrentDictionary<string, Regex> LikePatterns = new ConcurrentDictionary<string, Regex>();

        public static int CompareText(string a, string b)
        {
            return string.Compare(a.TrimEnd(' '), b.TrimEnd(' '), StringComparison.OrdinalIgnoreCase);
        }

        public static void Register(SqliteConnection connection, Executor session)
        {
            connection.CreateCollation(Collation, CompareText);
            Fn(connection, "ss_getdate", a => SqlType.FormatDateTime(SqlType.RoundToDateTime(DateTime.Now)), false);
            Fn(connection, "ss_getutcdate", a => SqlType.FormatDateTime(SqlType.RoundToDateTime(DateTime.UtcNow)), false);
            Fn(connection, "ss_dateadd", a => Null(a, 1, 2) ? null : SqlType.FormatDateTime(DateAdd(Text(a[0]), Convert.ToDouble(a[1], CultureInfo.InvariantCulture), SqlType.ToDateTime(a[2]))));
            Fn(connection, "ss_datediff", a => Null(a, 1, 2) ? null : (object)DateDiff(Text(a[0]), SqlType.ToDateTime(a[1]), SqlType.ToDateTime(a[2])));
            Fn(connection, "ss_datepart", a => Null(a, 1) ? null : (object)DatePart(Text(a[0]), SqlType.ToDateTime(a[1])));
            Fn(connection, "ss_datename", a => Null(a, 1) ? null : DateName(Text(a[0]), SqlType.ToDateTime(a[1])));
            Fn(connection, "ss_datefromparts", a => Null(a, 0, 1, 2) ? null : SqlType.FormatDateTime(new DateTime(Int(a[0]), Int(a[1]), Int(a[2]))));
            Fn(connection, "ss_eomonth", a =>
            {
                if (Null(a, 0)) return null;
                DateTime d = SqlType.ToDateTime(a[0]);
                d = new DateTime(d.Year, d.Month, 1).AddMonths(1 + (a.Length > 1 ? Int(a[1]) : 0)).AddDays(-1);
                return SqlType.FormatDateTime(d);
            });
            Fn(connection, "ss_dt", a => Null(a, 0) ? null : SqlType.FormatDateTime(SqlType.ToDateTime(a[0])));
            Fn(connection, "ss_len", a => Null(a, 0) ? null : (object)(long)Text(a[0]).TrimEnd(' ').Length);
            Fn(connection, "ss_datalength", a => Null(a, 0) ? null : (object)(long)(a[0] is byte[] b ? b.Length : a[0] is string s ? s.Length * 2 : a[0] is double ? 8 : 4));
            Fn(connection, "ss_charindex", a =>
            {
                if (Null(a, 0, 1)) return null;
                int start = a.Length > 2 && !Null(a, 2) ? Math.Max(Int(a[2]) - 1, 0) : 0;
                string hay = Text(a[1]);
                return start > hay.Length ? 0L : (long)(hay.IndexOf(Text(a[0]), start, StringComparison.OrdinalIgnoreCase) + 1);
            });
            Fn(connection, "ss_patindex", a =>
            {
                if (Null(a, 0, 1)) return null;
                Match m = LikeRegex(Text(a[0]).Trim('%').Length == Text(a[0]).Length ? Text(a[0]) : Text(a[0]).TrimStart('%').TrimEnd('%'), null, false).Match(Text(a[1]));
                return m.Success ? (long)(m.Index + 1) : 0L;
            });
            Fn(connection, "ss_left", a => Null(a, 0, 1) ? null : Text(a[0]).Substring(0, Math.Clamp(Int(a[1]), 0, Text(a[0]).Length)));
            Fn(connection, "ss_right", a =>
            {
                if (Null(a, 0, 1)) return null;
                string s = Text(a[0]);
                int n = Math.Clamp(Int(a[1]), 0, s.Length);
                return s.Substring(s.Length - n);
            });
            Fn(connection, "ss_substring", a =>
            {
                if (Null(a, 0, 1, 2)) return null;
                string s = Text(a[0]);
                int start = Int(a[1]) - 1, length = Int(a[2]);
                int end = Math.Min(start + length, s.Length);
                start = Math.Max(start, 0);
                return end <= start ? "" : s.Substring(start, end - start);
            });
            Fn(connection, "ss_replace", a => Null(a, 0, 1, 2) ? null : Text(a[1]).Length == 0 ? Text(a[0]) : Regex.Replace(Text(a[0]), Regex.Escape(Text(a[1])), Text(a[2]).Replace("$", "$$"), RegexOptions.IgnoreCase));
            Fn(connection, "ss_replicate", a => Null(a, 0, 1) ? null : string.Concat(Enumerable.Repeat(Text(a[0]), Math.Max(Int(a[1]), 0))));
            Fn(connection, "ss_space", a => Null(a, 0) ? null : new string(' ', Math.Max(Int(a[0]), 0)));
            Fn(connection, "ss_reverse", a => Null(a, 0) ? null : new string(Text(a[0]).Reverse().ToArray()));
            Fn(connection, "ss_stuff", a =>
            {
                if (Null(a, 0, 1, 2)) return null;
                string s = Text(a[0]);
                int start = Int(a[1]) - 1, length = Int(a[2]);
                if (start < 0 || start > s.Length) return null;
                return s.Substring(0, start) + (Null(a, 3) ? "" : Text(a[3])) + s.Substring(Math.Min(start + length, s.Length));
            });
            Fn(connection, "ss_concat", a => string.Concat(a.Where(v => v != null && !(v is DBNull)).Select(SqlType.ToText)));
            Fn(connection, "ss_quotename", a => Null(a, 0) ? null : (a.Length > 1 && Text(a[1]) == "'" ? "'" + Text(a[0]).Replace("'", "''") + "'" : a.Length > 1 && Text(a[1]) == "\"" ? "\"" + Text(a[0]).Replace("\"", "\"\"") + "\"" : "[" + Text(a[0]).Replace("]", "]]") + "]"));
            Fn(connection, "ss_str", a => Null(a, 0) ? null : Math.Round(Convert.ToDouble(a[0], CultureInfo.InvariantCulture), a.Length > 2 ? Int(a[2]) : 0, MidpointRounding.AwayFromZero)
                .ToString("F" + (a.Length > 2 ? Int(a[2]) : 0), CultureInfo.InvariantCulture).PadLeft(a.Length > 1 ? Int(a[1]) : 10));
            Fn(connection, "ss_like", a => Null(a, 0, 1) ? null : (object)(LikeRegex(Text(a[1]), a.Length > 2 && !Null(a, 2) ? Text(a[2]) : null, true).IsMatch(Text(a[0])) ? 1L : 0L));
            Fn(connection, "ss_ceiling", a => Null(a, 0) ? null : (object)(a[0] is long ? a[0] : Math.Ceiling(Convert.ToDouble(a[0], CultureInfo.InvariantCulture))));
            Fn(connection, "ss_floor", a => Null(a, 0) ? null : (object)(a[0] is long ? a[0] : Math.Floor(Convert.ToDouble(a[0], CultureInfo.InvariantCulture))));
            Fn(connection, "ss_round", a =>
            {
                if (Null(a, 0, 1)) return null;
                int digits = Int(a[1]);
                bool truncate = a.Length > 2 && !Null(a, 2) && Int(a[2]) != 0;
                decimal value = Convert.ToDecimal(a[0], CultureInfo.InvariantCulture);
                decimal factor = (decimal)Math.Pow(10, digits);
                decimal result = truncate ? decimal.Truncate(value * factor) / factor : Math.Round(value * factor, MidpointRounding.AwayFromZero) / factor;
                return a[0] is long ? (object)(long)result : (double)result;
            });
            Fn(connection, "ss_power", a => Null(a, 0, 1) ? null : (object)Math.Pow(Convert.ToDouble(a[0], CultureInfo.InvariantCulture), Convert.ToDouble(a[1], CultureInfo.InvariantCulture)));
            Fn(connection, "ss_sqrt", a => Null(a, 0) ? null : (object)Math.Sqrt(Convert.ToDouble(a[0], CultureInfo.InvariantCulture)));
            Fn(connection, "ss_sign", a => Null(a, 0) ? null : (object)(long)Math.Sign(Convert.ToDouble(a[0], CultureInfo.InvariantCulture)));
            Fn(connection, "ss_newid", a => Guid.NewGuid().ToString("D").ToUpperInvariant(), false);
            Fn(connection, "ss_cast", a => Cast(a[0], SqlType.Parse(Text(a[1])), a.Length > 2 && !Null(a, 2) ? Int(a[2]) : -1, a.Length > 3 && Int(a[3]) != 0));
            Fn(connection, "ss_isnumeric", a => Null(a, 0) ? 0L : (object)(a[0] is long || a[0] is double || double.TryParse(Text(a[0]).Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out _) ? 1L : 0L));
            Fn(connection, "ss_isdate", a =>
            {
                if (Null(a, 0)) return 0L;
                try { SqlType.ToDateTime(Text(a[0])); return 1L; } catch (FormatException) { return 0L; }
            });
            Fn(connection, "ss_add", a => Add(a[0], a[1]));
            Fn(connection, "ss_xor", a => Null(a, 0, 1) ? null : (object)(Convert.ToInt64(a[0], CultureInfo.InvariantCulture) ^ Convert.ToInt64(a[1], CultureInfo.InvariantCulture)));
            Fn(connection, "ss_hashbytes", a =>
            {
                if (Null(a, 0, 1)) return null;
                byte[] data = a[1] is byte[] b ? b : Encoding.Unicode.GetBytes(Text(a[1]));
                switch (Text(a[0]).ToUpperInvariant())
                {
                    case "MD5": return MD5.HashData(data);
                    case "SHA1": case "SHA": return SHA1.HashData(data);
                    case "SHA2_512": return SHA512.HashData(data);
                    default: return SHA256.HashData(data);
                }
            });
            Fn(connection, "ss_checksum", a => (long)a.Aggregate(0, (h, v) => h * 31 + (v is null || v is DBNull ? 0 : SqlType.ToText(v).ToUpperInvariant().GetHashCode())));
            Fn(connection, "ss_type_prop", a => Null(a, 0) ? null : TypeProperty(SqlType.Parse(Text(a[0])), Text(a[1])));
            Fn(connection, "ss_sqlite_name", a => Catalog.SqliteName(SchemaName(connection, Convert.ToInt64(a[0])), Text(a[1])), false);
            Fn(connection, "ss_name_part", a => Null(a, 0) ? null : NamePart(Text(a[0]), Int(a[1])));
            Fn(connection, "ss_row_count", a => Null(a, 0) ? null : RowCount(connection, Convert.ToInt64(a[0])), false);
            Fn(connection, "ss_pages", a => Null(a, 0, 1) ? null : TablePages(connection, Convert.ToInt64(a[0]), Convert.ToInt64(a[1])), false);
            Fn(connection, "ss_db_name", a => session.DatabaseName, false);
            Fn(connection, "ss_db_file", a => Path.GetFullPath(connection.DataSource), false);
            Fn(connection, "ss_db_pages", a => Pages(connection, false), false);
            Fn(connection, "ss_log_pages", a => Pages(connection, true), false);
            Fn(connection, "ss_rowcount", a => session.RowCount, false);
            Fn(connection, "ss_scope_identity", a => session.LastIdentity, false);
            Fn(connection, "ss_trancount", a => (long)session.TranCount, false);
            Fn(connection, "ss_spid", a => (long)session.Spid, false);
            Fn(connection, "ss_error", a => (long)session.LastError, false);
            Fn(connection, "ss_error_message", a => session.CaughtError?.Message, false);
            Fn(connection, "ss_error_number", a => session.CaughtError == null ? null : (object)(long)session.CaughtError.Number, false);
            Fn(connection, "ss_error_severity", a => session.CaughtError == null ? null : (object)(long)session.CaughtError.Severity, false);
            Fn(connection, "ss_error_state", a => session.CaughtError == null ? null : (object)(long)session.CaughtError.State, false);
            Fn(connection, "ss_user_name", a => session.UserName, false);
            Fn(connection, "ss_host_name", a => session.HostName, false);
            Fn(connection, "ss_app_name", a => session.AppName, false);
            Fn(connection, "ss_server_name", a => Environment.MachineName, false);
            Fn(connection, "ss_version", a => $"Microsoft SQL Server 2019 (RTM) - {ProductVersion} (X64) \n\tSQL Server stand-in over SQLite {connection.ServerVersion}\n\tDeveloper Edition (64-bit) on Linux", false);
            Fn(connection, "ss_serverproperty", a => Null(a, 0) ? null : ServerProperty(Text(a[0]), connection), false);
            Fn(connection, "ss_databasepropertyex", a => Null(a, 0, 1) ? null : DatabaseProperty(Text(a[1])), false);
            Fn(connection, "ss_fileproperty", a => Null(a, 0, 1) ? null : Text(a[1]).Equals("SpaceUsed", StringComparison.OrdinalIgnoreCase) ? Used(connection, Text(a[0]).EndsWith("_log", StringComparison.OrdinalIgnoreCase)) : null, false);
        }

        static void Fn(SqliteConnection connection, string name, Func<object[], object> body, bool deterministic = true)
        {
            connection.CreateFunction(name, (object[] args) =>
            {
                object result = body(args);
                return result ?? DBNull.Value;
            }, deterministic);
        }

        static bool Null(object[] args, params int[] indexes)
        {
            return indexes.Any(i => i >= args.Length || args[i] == null || args[i] is DBNull);
        }

        static string Text(object value)
        {
            return SqlType.ToText(value);
        }

        static int Int(object value)
        {
            return value is string s ? (int)decimal.Parse(s, CultureInfo.InvariantCulture) : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        /// <summary>The + operator when neither side's type is known: numbers add, anything else concatenates.</summary>
        static object Add(object a, object b)
        {
            if (a == null || a is DBNull || b == null || b is DBNull)
            {
                return null;
            }
            if (a is long x && b is long y)
            {
                return x + y;
            }
            if ((a is long || a is double) && (b is long || b is double))
            {
                return Convert.ToDouble(a, CultureInfo.InvariantCulture) + Convert.ToDouble(b, CultureInfo.InvariantCulture);
            }
            if (a is byte[] ba && b is byte[] bb)
            {
                return ba.Concat(bb).ToArray();
            }
            if (a is string s && (b is long || b is double))
            {
                return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double n) ? Add(b is long ? (object)(long)n : n, b) : throw new SqlServerError(245, $"Conversion failed when converting the varchar value '{s}' to data type int.");
            }
            if (b is string t && (a is long || a is double))
            {
                return double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out double n) ? Add(a, a is long ? (object)(long)n : n) : throw new SqlServerError(245, $"Conversion failed when converting the varchar value '{t}' to data type int.");
            }
            return Text(a) + Text(b);
        }

        /// <summary>CAST/CONVERT: converts a stored value to the storage form of the target type.</summary>
        public static object Cast(object value, SqlType type, int style, bool tryOnly)
        {
            if (value == null || value is DBNull)
            {
                return null;
            }
            try
            {
                if (type.IsText)
                {
                    string text;
                    if (value is string s && style >= 0 && LooksLikeDate(s))
                    {
                        text = FormatDate(SqlType.ToDateTime(s), style);
                    }
                    else if (value is double d)
                    {
                        text = d.ToString(style == 2 ? "E15" : "G6", CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        text = Text(value);
                    }
                    if (type.Length > 0 && text.Length > type.Length)
                    {
                        text = text.Substring(0, type.Length);
                    }
                    return type.ToStorage(text);
                }
                if (type.IsDateTime && value is string dateText && style >= 0)
                {
                    return type.ToStorage(ParseDate(dateText, style));
                }
                if (type.Name == "date")
                {
                    return SqlType.FormatDateTime(SqlType.ToDateTime(value).Date);
                }
                if (type.IsBinary && value is string str)
                {
                    return Encoding.Unicode.GetBytes(str);
                }
                return type.ToStorage(value);
            }
            catch (SqlServerError) when (tryOnly)
            {
                return null;
            }
        }

        static bool LooksLikeDate(string text)
        {
            return Regex.IsMatch(text, @"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}\.\d{3}$");
        }

        static DateTime ParseDate(string text, int style)
        {
            string[] formats;
            switch (style)
            {
                case 101: case 1: formats = new[] { "MM/dd/yyyy", "MM/dd/yy" }; break;
                case 103: case 3: formats = new[] { "dd/MM/yyyy", "dd/MM/yy" }; break;
                case 104: case 4: formats = new[] { "dd.MM.yyyy", "dd.MM.yy" }; break;
                case 105: case 5: formats = new[] { "dd-MM-yyyy", "dd-MM-yy" }; break;
                case 112: formats = new[] { "yyyyMMdd" }; break;
                default: return SqlType.ToDateTime(text);
            }
            return DateTime.ParseExact(text.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        static string FormatDate(DateTime d, int style)
        {
            switch (style)
            {
                case 1: return d.ToString("MM/dd/yy", CultureInfo.InvariantCulture);
                case 101: return d.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                case 3: return d.ToString("dd/MM/yy", CultureInfo.InvariantCulture);
                case 103: return d.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                case 104: return d.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
                case 105: return d.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);
                case 108: case 8: return d.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
                case 112: return d.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                case 120: case 20: return d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                case 121: case 21: return d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                case 126: return d.ToString("yyyy-MM-ddTHH:mm:ss.FFF", CultureInfo.InvariantCulture);
                case 127: return d.ToString("yyyy-MM-ddTHH:mm:ss.FFFZ", CultureInfo.InvariantCulture);
                case 23: return d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                default: return d.ToString("MMM d yyyy h:mmtt", CultureInfo.InvariantCulture).Replace(" 0", "  ");
            }
        }

        /// <summary>T-SQL LIKE pattern (% _ [abc] [^a-z]) as a case-insensitive regular expression.</summary>
        static Regex LikeRegex(string pattern, string escape, bool anchored)
        {
            return LikePatterns.GetOrAdd((anchored ? "A" : "U") + (escape ?? "") + "\0" + pattern, key =>
            {
                var regex = new StringBuilder(anchored ? "^" : "");
                for (int i = 0; i < pattern.Length; i++)
                {
                    char c = pattern[i];
                    if (escape != null && escape.Length > 0 && c == escape[0] && i + 1 < pattern.Length)
                    {
                        regex.Append(Regex.Escape(pattern[++i].ToString()));
                    }
                    else if (c == '%')
                    {
                        regex.Append(".*");
                    }
                    else if (c == '_')
                    {
                        regex.Append('.');
                    }
                    else if (c == '[' && pattern.IndexOf(']', i + 1) > i)
                    {
                        int close = pattern.IndexOf(']', i + 1);
                        string set = pattern.Substring(i + 1, close - i - 1);
                        bool negated = set.StartsWith("^");
                        regex.Append('[').Append(negated ? "^" : "").Append(Regex.Escape(negated ? set.Substring(1) : set).Replace("\\-", "-")).Append(']');
                        i = close;
                    }
                    else
                    {
                        regex.Append(Regex.Escape(c.ToString()));
                    }
                }
                if (anchored)
                {
                    regex.Append(" *$");
                }
                return new Regex(regex.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
            });
        }

        static string Part(string part)
        {
            switch (part.ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": return "year";
                case "quarter": case "qq": case "q": return "quarter";
                case "month": case "mm": case "m": return "month";
                case "dayofyear": case "dy": case "y": return "dayofyear";
                case "day": case "dd": case "d": return "day";
                case "week": case "wk": case "ww": return "week";
                case "weekday": case "dw": case "w": return "weekday";
                case "hour": case "hh": return "hour";
                case "minute": case "mi": case "n": return "minute";
                case "second": case "ss": case "s": return "second";
                case "millisecond": case "ms": return "millisecond";
                case "microsecond": case "mcs": return "microsecond";
                case "nanosecond": case "ns": return "nanosecond";
                default: throw new SqlServerError(155, $"'{part}' is not a recognized datepart option.");
            }
        }

        static DateTime DateAdd(string part, double number, DateTime date)
        {
            int n = (int)Math.Truncate(number);
            switch (Part(part))
            {
                case "year": return date.AddYears(n);
                case "quarter": return date.AddMonths(3 * n);
                case "month": return date.AddMonths(n);
                case "dayofyear": case "day": case "weekday": return date.AddDays(n);
                case "week": return date.AddDays(7 * n);
                case "hour": return date.AddHours(n);
                case "minute": return date.AddMinutes(n);
                case "second": return date.AddSeconds(n);
                case "millisecond": return date.AddMilliseconds(n);
                case "microsecond": return date.AddTicks(n * 10L);
                default: return date.AddTicks(n / 100);
            }
        }

        /// <summary>DATEDIFF: the number of datepart boundaries crossed between the two dates.</summary>
        static long DateDiff(string part, DateTime a, DateTime b)
        {
            switch (Part(part))
            {
                case "year": return b.Year - a.Year;
                case "quarter": return (b.Year - a.Year) * 4 + (b.Month - 1) / 3 - (a.Month - 1) / 3;
                case "month": return (b.Year - a.Year) * 12 + b.Month - a.Month;
                case "dayofyear": case "day": case "weekday": return (long)(b.Date - a.Date).TotalDays;
                case "week": return (long)((b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays / 7);
                case "hour": return (Ticks(b, TimeSpan.TicksPerHour) - Ticks(a, TimeSpan.TicksPerHour));
                case "minute": return (Ticks(b, TimeSpan.TicksPerMinute) - Ticks(a, TimeSpan.TicksPerMinute));
                case "second": return (Ticks(b, TimeSpan.TicksPerSecond) - Ticks(a, TimeSpan.TicksPerSecond));
                case "millisecond": return (Ticks(b, TimeSpan.TicksPerMillisecond) - Ticks(a, TimeSpan.TicksPerMillisecond));
                case "microsecond": return (b.Ticks - a.Ticks) / 10;
                default: return (b.Ticks - a.Ticks) * 100;
            }
        }

        static long Ticks(DateTime d, long unit)
        {
            return d.Ticks / unit;
        }

        static long DatePart(string part, DateTime d)
        {
            switch (Part(part))
            {
                case "year": return d.Year;
                case "quarter": return (d.Month - 1) / 3 + 1;
                case "month": return d.Month;
                case "dayofyear": return d.DayOfYear;
                case "day": return d.Day;
                case "week": return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
                case "weekday": return (int)d.DayOfWeek + 1;
                case "hour": return d.Hour;
                case "minute": return d.Minute;
                case "second": return d.Second;
                case "millisecond": return d.Millisecond;
                case "microsecond": return d.Ticks % TimeSpan.TicksPerSecond / 10;
                default: return d.Ticks % TimeSpan.TicksPerSecond * 100;
            }
        }

        static string DateName(string part, DateTime d)
        {
            switch (Part(part))
            {
                case "month": return d.ToString("MMMM", CultureInfo.InvariantCulture);
                case "weekday": return d.DayOfWeek.ToString();
                default: return DatePart(part, d).ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>Properties of a type for the catalog views (sys.columns, INFORMATION_SCHEMA.COLUMNS, sys.types).</summary>
        static object TypeProperty(SqlType type, string property)
        {
            switch (property)
            {
                case "name": return type.Name;
                case "system_type_id": return (long)TypeId(type.Name);
                case "max_length": return (long)type.MaxLength;
                case "precision":
                    return (long)(type.IsExactNumeric ? (type.IsInteger ? IntegerPrecision(type.Name) : type.Precision) : type.Name == "float" ? 53 : type.Name == "real" ? 24 : type.Name == "bit" ? 1
                        : type.Name == "datetime" ? 23 : type.Name == "smalldatetime" ? 16 : type.Name == "date" ? 10 : type.Name == "datetime2" ? 27 : type.Name == "time" ? 16 : 0);
                case "scale": return (long)(type.IsExactNumeric ? type.Scale : type.Name == "datetime" ? 3 : type.Name == "datetime2" || type.Name == "time" || type.Name == "datetimeoffset" ? type.Scale : 0);
                case "collation_name": return type.IsText && type.Name != "xml" ? "SQL_Latin1_General_CP1_CI_AS" : null;
                case "char_length": return type.IsText || type.IsBinary ? (object)(long)(type.Length < 0 ? -1 : type.Length) : null;
                case "octet_length": return type.IsText || type.IsBinary ? (object)(long)(type.Length < 0 ? -1 : type.IsUnicode ? type.Length * 2 : type.Length) : null;
                case "numeric_precision": return type.IsNumeric && type.Name != "bit" ? TypeProperty(type, "precision") : null;
                case "radix": return type.IsNumeric && type.Name != "bit" ? (object)(type.Name == "float" || type.Name == "real" ? 2L : 10L) : null;
                case "numeric_scale": return type.IsExactNumeric ? (object)(long)type.Scale : null;
                case "datetime_precision": return type.IsDateTime || type.Name == "time" ? (object)(long)(type.Name == "datetime" ? 3 : type.Name == "smalldatetime" || type.Name == "date" ? 0 : type.Scale) : null;
                case "charset": return type.IsText ? (type.IsUnicode ? "UNICODE" : "iso_1") : null;
                default: return null;
            }
        }

        static int IntegerPrecision(string name)
        {
            return name == "bigint" ? 19 : name == "int" ? 10 : name == "smallint" ? 5 : 3;
        }

        public static int TypeId(string name)
        {
            switch (name)
            {
                case "image": return 34; case "text": return 35; case "uniqueidentifier": return 36; case "date": return 40; case "time": return 41;
                case "datetime2": return 42; case "datetimeoffset": return 43; case "tinyint": return 48; case "smallint": return 52; case "int": return 56;
                case "smalldatetime": return 58; case "real": return 59; case "money": return 60; case "datetime": return 61; case "float": return 62;
                case "sql_variant": return 98; case "ntext": return 99; case "bit": return 104; case "decimal": return 106; case "numeric": return 108;
                case "smallmoney": return 122; case "bigint": return 127; case "varbinary": return 165; case "varchar": return 167; case "binary": return 173;
                case "char": return 175; case "timestamp": return 189; case "nvarchar": return 231; case "nchar": return 239; case "xml": return 241;
                default: return 0;
            }
        }

        /// <summary>Splits "[db].[schema].[name]" style object names; part 1 is the name, 2 the schema, 3 the database.</summary>
        static string NamePart(string name, int part)
        {
            var parts = new System.Collections.Generic.List<string>();
            var current = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                char c = name[i];
                if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"';
                    for (i++; i < name.Length; i++)
                    {
                        if (name[i] == close && i + 1 < name.Length && name[i + 1] == close)
                        {
                            current.Append(close);
                            i++;
                        }
                        else if (name[i] == close)
                        {
                            break;
                        }
                        else
                        {
                            current.Append(name[i]);
                        }
                    }
                }
                else if (c == '.')
                {
                    parts.Add(current.ToString());
                    current.Clear();
                }
                else
                {
                    current.Append(c);
                }
            }
            parts.Add(current.ToString());
            int index = parts.Count - part;
            if (index < 0 || parts[index].Length == 0)
            {
                return part == 2 && !parts[parts.Count - 1].StartsWith("#") ? "dbo" : null;
            }
            return parts[index].Trim();
        }

        static string SchemaName(SqliteConnection connection, long schemaId)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT name FROM __ss_schemas WHERE schema_id = @id";
                command.Parameters.AddWithValue("@id", schemaId);
                return command.ExecuteScalar() as string;
            }
        }

        static object RowCount(SqliteConnection connection, long objectId)
        {
            string name;
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT s.name, o.name FROM __ss_objects o JOIN __ss_schemas s ON s.schema_id = o.schema_id WHERE o.object_id = @id AND o.type = 'U'";
                command.Parameters.AddWithValue("@id", objectId);
                using (var reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                    {
                        return 0L;
                    }
                    name = Catalog.SqliteName(reader.GetString(0), reader.GetString(1));
                }
            }
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT count(*) FROM " + Catalog.Quote(name);
                return command.ExecuteScalar();
            }
        }

        /// <summary>8 KB pages that a table (index 0/1) or one of its indexes takes, from SQLite's dbstat table.</summary>
        static object TablePages(SqliteConnection connection, long objectId, long indexId)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT CASE WHEN @index <= 1 THEN ss_sqlite_name(o.schema_id, o.name) ELSE ss_sqlite_name(o.schema_id, o.name) || '.' || i.name END " +
                    "FROM __ss_objects o LEFT JOIN __ss_indexes i ON i.object_id = o.object_id AND i.index_id = @index WHERE o.object_id = @id";
                command.Parameters.AddWithValue("@id", objectId);
                command.Parameters.AddWithValue("@index", indexId);
                if (!(command.ExecuteScalar() is string name))
                {
                    return 0L;
                }
                command.CommandText = "SELECT ifnull(sum(pgsize), 0) FROM dbstat WHERE name = @name";
                command.Parameters.Clear();
                command.Parameters.AddWithValue("@name", name);
                try
                {
                    return (Convert.ToInt64(command.ExecuteScalar()) + 8191) / 8192;
                }
                catch (SqliteException)
                {
                    return 0L;
                }
            }
        }

        static long Pragma(SqliteConnection connection, string pragma)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "PRAGMA " + pragma;
                return Convert.ToInt64(command.ExecuteScalar());
            }
        }

        /// <summary>Size of the database file in SQL Server's 8 KB pages.</summary>
        static object Pages(SqliteConnection connection, bool log)
        {
            if (log)
            {
                string wal = Path.GetFullPath(connection.DataSource) + "-wal";
                return File.Exists(wal) ? (new FileInfo(wal).Length + 8191) / 8192 : 0L;
            }
            return (Pragma(connection, "page_count") * Pragma(connection, "page_size") + 8191) / 8192;
        }

        static object Used(SqliteConnection connection, bool log)
        {
            if (log)
            {
                return Pages(connection, true);
            }
            return ((Pragma(connection, "page_count") - Pragma(connection, "freelist_count")) * Pragma(connection, "page_size") + 8191) / 8192;
        }

        /// <summary>SERVERPROPERTY: what this stand-in reports of itself, as a Developer edition of SQL Server 2019.</summary>
        static object ServerProperty(string property, SqliteConnection connection)
        {
            switch (property.ToLowerInvariant())
            {
                case "productversion": return ProductVersion;
                case "productlevel": return "RTM";
                case "productmajorversion": return "15";
                case "productminorversion": return "0";
                case "edition": return "Developer Edition (64-bit)";
                case "editionid": return 2176971986L;
                case "engineedition": return 3L;
                case "machinename": case "servername": case "computernamephysicalnetbios": return Environment.MachineName;
                case "instancename": return null;
                case "collation": return "SQL_Latin1_General_CP1_CI_AS";
                case "isclustered": case "isfulltextinstalled": case "isintegratedsecurityonly": case "issingleuser": case "ishadrenabled": case "islocaldb": return 0L;
                case "processid": return (long)Environment.ProcessId;
                default: return null;
            }
        }

        static object DatabaseProperty(string property)
        {
            switch (property.ToLowerInvariant())
            {
                case "recovery": return "SIMPLE";
                case "status": return "ONLINE";
                case "updateability": return "READ_WRITE";
                case "useraccess": return "MULTI_USER";
                case "collation": return "SQL_Latin1_General_CP1_CI_AS";
                case "version": return 904L;
                case "isautoshrink": case "isautoclose": return 0L;
                default: return null;
            }
        }
    }
}
