// SQL Server stand-in: an error reported to the client as a TDS ERROR token, with SQL Server's error number.
using System;

namespace SqlServer
{
    public sealed class SqlServerError : Exception
    {
        public SqlServerError(int number, string message, byte severity = 16, byte state = 1)
            : base(message)
        {
            Number = number;
            Severity = severity;
            State = state;
        }

        public int Number { get; }

        public byte Severity { get; }

        public byte State { get; }

        /// <summary>Whether the error ends the whole batch (as a syntax error or a missing object does in SQL Server).</summary>
        public bool AbortsBatch { get; set; } = true;
    }
}
