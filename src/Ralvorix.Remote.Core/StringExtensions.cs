/*
 * Null-tolerant string helpers that return an empty string for null input, plus a cast that
 * returns the type's default for null, for DBNull or when the cast fails.
 */
using System;
using System.Xml;

namespace Ralvorix.Remote.Core
{
    public static class StringExtensions
    {
        public static string Trimm(this string value)
        {
            if (value == null) return "";

            return value.Trim();
        }

        public static string XMLEncode(this string value)
        {
            if (value == null) return "";
            return XmlConvert.EncodeName(value);
        }

        public static string XMLDecode(this string value)
        {
            if (value == null) return "";
            return XmlConvert.DecodeName(value);
        }

        public static T FixDbNull<T>(object o)
        {
            try
            {
                if ((o == null) || (o is DBNull)) return default(T);

                // Unboxing needs the exact type, so a boxed int read as long throws and yields 0.
                return (T)o;
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }
}
