using System;
using System.Collections.Generic;
using System.Data;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.DL.Mappings
{
    public partial class LsEntityTypeConfiguration<TEntityType>
    {
        /// <summary>
        /// The schema of the maps that take the default one.
        /// </summary>
        protected const string LsLSDBSchemaName = "dbo";

        protected const string DefaultSchema = "dbo";

        protected const string SqlDbTypeId = "int";

        protected const string SqlDbTypeVarchar = "varchar";

        protected const string SqlDbTypeDatetime = "datetime";

        protected const string SqlDbTypeBool = "bit";

        /// <summary>
        /// SQL Server column types by the names the maps use for them: SQL Server's own names,
        /// SqlDbType, DbType, TypeCode and CLR type names, and the generic names of the resource
        /// files (Integer, Yes/No, ...). Keys compare without case.
        /// </summary>
        private static readonly Dictionary<string, string> StoreTypes = CreateStoreTypes();

        protected static string GetSchema()
        {
            return DefaultSchema;
        }

        protected string GetDbType(SqlDbType type)
        {
            return GetDbType(type.ToString());
        }

        protected string GetDbType(DbType type)
        {
            return GetDbType(type.ToString());
        }

        protected string GetDbType(TypeCode type)
        {
            return GetDbType(type.ToString());
        }

        protected string GetDbType(Type type)
        {
            return GetDbType(type.Name);
        }

        protected string GetDbType<T>()
        {
            return GetDbType(GetLsDbTypeFromDotNetType(typeof(T)));
        }

        /// <summary>
        /// The SQL Server column type for values of a CLR type.
        /// </summary>
        protected static string GetLsDbTypeFromDotNetType(Type type)
        {
            return type.GetDbType();
        }

        private static string StoreTypeOf(string typeName)
        {
            string storeType;
            return typeName != null && StoreTypes.TryGetValue(typeName.Trim(), out storeType) ? storeType : null;
        }

        private static Dictionary<string, string> CreateStoreTypes()
        {
            var types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var sqlType in new[]
            {
                "bigint", "binary", "bit", "char", "date", "datetime", "datetime2", "datetimeoffset", "decimal", "float",
                "image", "int", "money", "nchar", "ntext", "numeric", "nvarchar", "nvarchar(max)", "real", "smalldatetime",
                "smallint", "smallmoney", "text", "time", "timestamp", "tinyint", "uniqueidentifier", "varbinary",
                "varbinary(max)", "varchar", "varchar(max)", "xml"
            })
            {
                types[sqlType] = sqlType;
            }

            void Alias(string storeType, params string[] names)
            {
                foreach (var name in names)
                {
                    types[name] = storeType;
                }
            }

            Alias("int", "Integer", "Int32", "System.Int32", "SqlInt32", "SqlInt", "intdontuse");
            Alias("bigint", "Int64", "System.Int64", "SqlInt64", "long", "Long Integer");
            Alias("smallint", "Int16", "System.Int16", "SqlInt16", "short");
            Alias("tinyint", "Byte", "System.Byte", "SqlByte");
            Alias("bit", "Boolean", "bool", "System.Boolean", "SqlBoolean", "Yes/No", "_bit");
            Alias("nvarchar", "String", "System.String", "SqlString", "str");
            Alias("varchar", "AnsiString");
            Alias("char", "AnsiStringFixedLength");
            Alias("nchar", "StringFixedLength");
            Alias("datetime", "DateTime", "System.DateTime", "SqlDateTime", "_datetime");
            Alias("uniqueidentifier", "Guid", "System.Guid", "SqlGuid", "unique_identifier");
            Alias("decimal", "SqlDecimal", "System.Decimal");
            Alias("money", "Currency");
            Alias("float", "Double", "System.Double", "SqlDouble");
            Alias("real", "Single", "System.Single", "SqlSingle");
            Alias("numeric", "VarNumeric");
            Alias("varbinary", "SqlBinary", "Byte[]");
            return types;
        }
    }
}
