/*
 * Turns an SNMP value into a trimmed string, or null when the value is absent or blank. Octet
 * strings are decoded as UTF-8 bytes and other types use their ToString. The text is then stripped
 * of doubled quotes and surrounding quotes, and null is returned for empty text or "unconfigured"
 * in any case.
 */
using System;
using PrineMex.Utilities.Strings;
using SnmpSharpNet;

namespace PrineMex.BL.SNMP
{
    public static class SnmpMethods
    {
        public static string GetSnmpString(AsnType oid)
        {
            if (oid is NoSuchInstance || oid == null)
                return null;
            var ret = string.Empty;
            if (oid is OctetString octetString)
            {
                var buf = octetString.ToArray();
                if (buf !=null)
                    ret = new System.Text.UTF8Encoding().GetString(buf);
            }
            else
            {
                ret = oid.ToString();
            }
            return CleanSnmpString(ret);
        }

        private static string CleanSnmpString(string ret)
        {
            // Removes each pair of adjacent quotes, then trims whitespace and outer quotes. For
            // example, a value that reads "Printer 1" in quotes becomes Printer 1, and a bare pair
            // of quotes becomes empty and so null.
            ret = ret.Replace("\"\"", string.Empty);
            ret = ret.Trim().Trim('"');
            if (string.IsNullOrWhiteSpace(ret) || string.Equals(ret, "unconfigured", StringComparison.InvariantCultureIgnoreCase))
                ret = null;
            return ret;
        }
    }
}
