using System;

namespace PrineMex.Utilities.BaseClasses
{
    public static class TypeExtensions
    {
        /// <summary>
        /// The SQL Server column type that holds values of the type (nullable types as their
        /// underlying type); null for a type without one.
        /// </summary>
        public static string GetDbType(this Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(Guid))
            {
                return "uniqueidentifier";
            }

            if (type == typeof(DateTimeOffset))
            {
                return "datetimeoffset";
            }

            if (type == typeof(byte[]))
            {
                return "varbinary";
            }

            switch (Type.GetTypeCode(type.IsEnum ? Enum.GetUnderlyingType(type) : type))
            {
                case TypeCode.Boolean: return "bit";
                case TypeCode.Byte: return "tinyint";
                case TypeCode.Int16: return "smallint";
                case TypeCode.Int32: return "int";
                case TypeCode.Int64: return "bigint";
                case TypeCode.Single: return "real";
                case TypeCode.Double: return "float";
                case TypeCode.Decimal: return "decimal";
                case TypeCode.DateTime: return "datetime";
                case TypeCode.String: return "nvarchar";
                default: return null;
            }
        }
    }
}
