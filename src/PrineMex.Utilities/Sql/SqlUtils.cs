using System;

namespace PrineMex.Utilities.Sql
{
    /// <summary>
    /// SQL Server helpers.
    /// </summary>
    public static class SqlUtils
    {
        /// <summary>
        /// The product name of a SQL Server version number such as "15.0.2000.5" (major version
        /// 15 gives "SQL Server 2019"); an unknown or unreadable version is returned as it is.
        /// </summary>
        public static string GetSqlServerVersion(string versionFull)
        {
            if (string.IsNullOrWhiteSpace(versionFull))
            {
                return string.Empty;
            }

            string majorText = versionFull.Trim().Split('.')[0];
            if (!int.TryParse(majorText, out int major))
            {
                return versionFull;
            }

            switch (major)
            {
                case 9: return "SQL Server 2005";
                case 10: return versionFull.StartsWith("10.5", StringComparison.Ordinal) ? "SQL Server 2008 R2" : "SQL Server 2008";
                case 11: return "SQL Server 2012";
                case 12: return "SQL Server 2014";
                case 13: return "SQL Server 2016";
                case 14: return "SQL Server 2017";
                case 15: return "SQL Server 2019";
                case 16: return "SQL Server 2022";
                default: return versionFull;
            }
        }

        /// <summary>
        /// The T-SQL script without its comments: "--" to the end of the line and "/* */" blocks
        /// (which may nest), unless kept by the flags. Text in quotes ('...', "...", [...]) is left
        /// alone; a removed block leaves its line breaks, so the script keeps its lines.
        /// </summary>
        public static string RemoveComments(string sql, bool keepLineComments, bool keepBlockComments)
        {
            if (string.IsNullOrEmpty(sql))
            {
                return sql ?? string.Empty;
            }

            var result = new System.Text.StringBuilder(sql.Length);
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                char next = i + 1 < sql.Length ? sql[i + 1] : '\0';
                if (c == '\'' || c == '"' || c == '[')
                {
                    char close = c == '[' ? ']' : c;
                    int end = i + 1;
                    while (end < sql.Length && !(sql[end] == close && (end + 1 >= sql.Length || sql[end + 1] != close)))
                    {
                        end += sql[end] == close ? 2 : 1;
                    }

                    end = Math.Min(end + 1, sql.Length);
                    result.Append(sql, i, end - i);
                    i = end;
                }
                else if (c == '-' && next == '-' && !keepLineComments)
                {
                    while (i < sql.Length && sql[i] != '\n' && sql[i] != '\r')
                    {
                        i++;
                    }
                }
                else if (c == '/' && next == '*' && !keepBlockComments)
                {
                    int depth = 0;
                    do
                    {
                        if (sql[i] == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                        {
                            depth++;
                            i += 2;
                        }
                        else if (sql[i] == '*' && i + 1 < sql.Length && sql[i + 1] == '/')
                        {
                            depth--;
                            i += 2;
                        }
                        else
                        {
                            if (sql[i] == '\n' || sql[i] == '\r')
                            {
                                result.Append(sql[i]);
                            }

                            i++;
                        }
                    }
                    while (depth > 0 && i < sql.Length);
                }
                else
                {
                    result.Append(c);
                    i++;
                }
            }

            return result.ToString();
        }
    }
}
