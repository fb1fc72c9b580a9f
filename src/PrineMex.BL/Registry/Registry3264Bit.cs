/*
 * Reads, writes and deletes string values under HKEY_LOCAL_MACHINE, choosing the registry view
 * from the process pointer size. GetDateFromRegistry reads an encoded date value under Software
 * and, when nothing usable is found, falls back to GenerateTrial. GenerateTrial encodes the
 * current database date (or a given date) and writes it under the same Software key. The three
 * generic helpers open the requested hive and sub key, swallow any exception, and always close the
 * key they opened.
 */
using System;
using PrineMex.Utilities.DateSources;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.Logging;
using Microsoft.Win32;

namespace PrineMex.BL.Registry
{
    public static partial class Registry3264Bit
    {
        /// <summary>
        /// method that retrieves the string value from registry
        /// </summary>
        /// <param name="subKeyName"></param>
        /// <param name="staticKeyDecoder"></param>
        /// <returns></returns>
        public static string GetDateFromRegistry(string subKeyName, IPasswordEncoder staticKeyDecoder)
        {
            // Starts empty so that any failure below, including an exception, leads to the
            // GenerateTrial fallback at the end.
            var keyValue = string.Empty;
            RegistryKey regKey = null;
            try
            {
                if (Is32BitProcessOn64BitProcessor())
                {
                    regKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32)
                        .OpenSubKey("Software");
                    if (regKey != null)
                    {
                        // The as-cast gives null for a missing or non-string value, which the
                        // whitespace check below treats like empty.
                        keyValue = regKey.GetValue(subKeyName) as string;
                    }
                }
                else
                {
                    regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software");
                    if (regKey != null)
                    {
                        // When the value is absent, GetValue returns null and ToString throws; the
                        // catch below logs it and keyValue stays empty, which then triggers
                        // GenerateTrial.
                        keyValue = regKey.GetValue(subKeyName).ToString();
                    }
                }

            }
            catch (Exception e)
            {
                Logging.DBG(e, "GetDateFromRegistry" + $"{regKey}" + ". Can this instance of Echo write to the reg key");
            }
            if (regKey != null)
            {
                regKey.Close();
                regKey.Dispose();
            }

            // An empty or whitespace result writes a fresh trial value and returns that encoded
            // string instead.
            if (string.IsNullOrWhiteSpace(keyValue))
                keyValue = GenerateTrial(subKeyName, staticKeyDecoder);

            return keyValue;
        }
        /// <summary>
        /// Generate Registry hashing based on StartDate
        /// </summary>
        /// <param name="subKeyName"></param>
        /// <param name="staticKeyDecoder"></param>
        /// <param name="trialStart">Start of trial. Only pass a value for testing purpose</param>
        /// <returns></returns>
        public static string GenerateTrial(string subKeyName, IPasswordEncoder staticKeyDecoder, DateTime? trialStart = null)
        {
            // An empty string is returned only when the Software key can be neither opened for
            // writing nor created.
            var strRetVal = string.Empty;
            RegistryKey regKey;
            if (Is32BitProcessOn64BitProcessor())
            {
                // Opens Software for writing in the 32-bit view, creating it when OpenSubKey
                // returns null.
                regKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey("Software", true) ??
                         RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32)
                             .CreateSubKey("Software");
            }
            else
            {
                regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software", true) ??
                         Microsoft.Win32.Registry.LocalMachine.CreateSubKey("Software");
            }
            if (regKey == null)
                return strRetVal;
            // The date is formatted as yyMMdd, six digits with two each for year, month and day;
            // trialStart overrides the database date.
            strRetVal = trialStart.HasValue ? trialStart.Value.ToString("yyMMdd") : DateTimeServiceHelper.GetDatabaseDateTime().ToString("yyMMdd");

            try
            {
                // If encoding throws, the exception is logged and the plain yyMMdd string is
                // written and returned unencoded.
                strRetVal = staticKeyDecoder.EncodePassword(strRetVal);
            }
            catch (Exception e)
            {
                Logging.DBG(e, "Encrypted " + strRetVal);
            }

            // The subKeyName argument is used as the value name directly under Software.
            regKey.SetValue(subKeyName, strRetVal, RegistryValueKind.String);
            regKey.Close();
            regKey.Dispose();
            return strRetVal;
        }

        /// <summary>
        /// Removes one value only if it exists. Any exception, such as missing write access, is
        /// swallowed, so a failed delete is silent.
        /// </summary>
        public static void DeleteFromRegistry(RegistryHive hive, string subKeyName, string valueName)
        {
            RegistryKey regKey = null;
            try
            {
                // With 8-byte pointers the 32-bit view is opened explicitly; otherwise the default
                // view is used.
                if (Is32BitProcessOn64BitProcessor())
                    regKey = RegistryKey.OpenBaseKey(hive, RegistryView.Registry32).OpenSubKey(subKeyName, true);
                else
                    regKey = RegistryKey.OpenBaseKey(hive, RegistryView.Default).OpenSubKey(subKeyName, true);
                if (regKey?.GetValue(valueName) != null)
                {
                    regKey.DeleteValue(valueName);
                }
            }
            catch (Exception)
            {

            }
            if (regKey != null)
            {
                regKey.Close();
                regKey.Dispose();
            }
        }

        /// <summary>
        /// Writes only when the sub key already exists, because OpenSubKey returns null and the
        /// null-conditional skips the write; this method never creates keys, and it swallows
        /// errors.
        /// </summary>
        public static void Write32BitStringToRegistry(RegistryHive hive, string subKeyName, string valueName, string value)
        {
            RegistryKey regKey = null;
            try
            {
                if (Is32BitProcessOn64BitProcessor())
                    regKey = RegistryKey.OpenBaseKey(hive, RegistryView.Registry32).OpenSubKey(subKeyName, true);
                else
                    regKey = RegistryKey.OpenBaseKey(hive, RegistryView.Default).OpenSubKey(subKeyName, true);
                regKey?.SetValue(valueName, value);
            }
            catch (Exception)
            {

            }
            if (regKey != null)
            {
                regKey.Close();
                regKey.Dispose();
            }
        }

        /// <summary>
        /// Returns an empty string when the key or value is missing or when any exception occurs; a
        /// non-string value is returned through its ToString.
        /// </summary>
        public static string Read32BitStringFromRegistry(RegistryHive hive, string subKeyName, string valueName)
        {
            RegistryKey regKey = null;
            var result = string.Empty;
            try
            {
                if (Is32BitProcessOn64BitProcessor())
                    regKey = RegistryKey.OpenBaseKey(hive, RegistryView.Registry32).OpenSubKey(subKeyName);
                else
                    regKey = RegistryKey.OpenBaseKey(hive, RegistryView.Default).OpenSubKey(subKeyName);
                if (regKey?.GetValue(valueName) != null)
                {
                    result = regKey.GetValue(valueName).ToString();
                }
            }
            catch
            {

            }
            if (regKey != null)
            {
                regKey.Close();
                regKey.Dispose();
            }
            return result;

        }

        /// <summary>
        /// True when pointers are 8 bytes, that is, when the process itself runs as 64-bit; callers
        /// then open the 32-bit registry view explicitly.
        /// </summary>
        internal static bool Is32BitProcessOn64BitProcessor()
        {
            return IntPtr.Size == 8;
        }
    }
}
