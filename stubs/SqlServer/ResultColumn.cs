// SQL Server stand-in: one column of a result set as the client sees it: its name, its declared SQL Server
// type and, where it is a plain table column, the base table and column it comes from (for browse metadata).
namespace SqlServer
{
    public sealed class ResultColumn
    {
        public string Name;

        /// <summary>Declared type; null when only the values can tell.</summary>
        public SqlType Type;

        public Catalog.Table Table;

        public Catalog.Column Column;

        /// <summary>Variable that a SELECT @v = ... element assigns.</summary>
        public string AssignTo;

        /// <summary>A key column added for browse mode that the client does not show.</summary>
        public bool Hidden;

        /// <summary>Stands for the columns of a * that could not be expanded from the catalog.</summary>
        public bool UnknownStar;

        /// <summary>Sent as NOT NULL: SqlClient then expects the fixed-length TDS type of int, bit, float, money, datetime.</summary>
        public bool NotNull;

        public ResultColumn Renamed(string name)
        {
            return new ResultColumn { Name = name, Type = Type, Table = Table, Column = Column };
        }
    }
}
