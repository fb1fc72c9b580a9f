using PrineMex.Utilities.Strings;

namespace PrineMex
{
    public abstract partial class ADObject
    {
        protected class AdField
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private readonly string _ADName;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private readonly string _SQLName;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private readonly int _SQLMaxLength;

            public AdField(string adName, string sqlName, int sqlMaxLength = 0)
            {
                _ADName = adName;
                _SQLName = sqlName;
                _SQLMaxLength = sqlMaxLength;
            }

            public string ADName => _ADName;

            public string SQLName => _SQLName;

            public int SQLMaxLength => _SQLMaxLength;

            /// <summary>
            /// Only strings are trimmed and cut to the column length; a length of 0 means no limit.
            /// Example: "  abc  " with a length of 2 gives "ab".
            /// </summary>
            public object Trim(object o)
            {
                if (SQLMaxLength > 0 && o is string)
                    return ((string) o).Trim().Left(SQLMaxLength);
                return o;
            }
        }
    }
}
