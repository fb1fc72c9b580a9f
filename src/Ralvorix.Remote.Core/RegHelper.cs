/*
 * Reads and writes values under one fixed key beneath HKEY_LOCAL_MACHINE, building each path from
 * BaseKey, a backslash and the caller's subKey. Every method opens its own key handle and closes
 * it before returning, so no handle is kept between calls. The readers turn a missing key, a
 * missing value or an unreadable value into null or a fallback instead of throwing. The writers
 * create the key when it is absent and swallow failures from SetValue, so a failed write is
 * silent.
 */
using System;
using Microsoft.Win32;

namespace Ralvorix.Remote.Core
{
    internal static class RegHelper
    {
        private static readonly RegistryKey RegistryHive = Registry.LocalMachine;
        private const string BaseKey = @"SOFTWARE\Ralvorix\Echo";

        public static string ReadString(string subKey, string valueName)
        {
            RegistryKey registryKey = RegistryHive.OpenSubKey(BaseKey + @"\" + subKey);

            if (registryKey == null) return null;

            try
            {
                // A missing value gives null, which casts to null; a non-string value such as a
                // DWORD throws InvalidCastException, and the catch turns that into null.
                return (string)registryKey.GetValue(valueName);
            }
            catch
            {
                return null;
            }
            finally
            {
                registryKey.Close();
                registryKey.Dispose();
            }
        }

        public static Guid? ReadGuid(string subKey, string valueName)
        {
            RegistryKey registryKey = RegistryHive.OpenSubKey(BaseKey + @"\" + subKey);

            if (subKey == null || registryKey == null) return null;

            try
            {
                // The stored value must be text the Guid constructor can parse; a missing value
                // throws on ToString and bad text throws FormatException, and both give null.
                return new Guid(registryKey.GetValue(valueName).ToString());
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                registryKey.Close();
                registryKey.Dispose();
            }
        }

        /// <summary>
        /// Returns missing (0 unless given) for a missing key or value, so with the default callers
        /// cannot tell a stored zero from a missing value.
        /// </summary>
        public static int ReadDword(string subKey, string valueName, int missing = 0)
        {
            RegistryKey registryKey = RegistryHive.OpenSubKey(BaseKey + @"\" + subKey);

            if (registryKey == null) return missing;

            try
            {
                // GetValue returns missing when the value name is absent, and Convert.ToInt32 also
                // parses numeric text, so a REG_SZ holding "12" reads as 12.
                return Convert.ToInt32(registryKey.GetValue(valueName, missing));
            }
            catch
            {
                return 0;
            }
            finally
            {
                registryKey.Close();
                registryKey.Dispose();
            }
        }
        /// <summary>
        /// Stores DateTime.Ticks; SetValue without an explicit kind writes a long as REG_SZ text,
        /// so the ticks come back as a digit string rather than as a DWORD or QWORD.
        /// </summary>
        public static void WriteDate(string subKey, string valueName, DateTime dateTime)
        {
            RegistryKey regkey = RegistryHive.OpenSubKey(BaseKey + @"\" + subKey, true);
            if (regkey == null)
            {
                // CreateSubKey builds any missing parent keys on the path and returns a writable
                // key; exceptions from opening or creating the key are not caught here and reach
                // the caller.
                regkey = RegistryHive.CreateSubKey(BaseKey + @"\" + subKey);
            }
            if (regkey != null)
            {
                try
                {
                    regkey.SetValue(valueName, dateTime.Ticks);
                }
                catch
                {
                }
                finally
                {
                    regkey.Close();
                    regkey.Dispose();
                }
            }
        }

        public static void WriteDword(string subKey, string valueName, int number)
        {
            RegistryKey regkey = RegistryHive.OpenSubKey(BaseKey + @"\" + subKey, true);
            if (regkey == null)
            {
                regkey = RegistryHive.CreateSubKey(BaseKey + @"\" + subKey);
            }
            if (regkey != null)
            {
                try
                {
                    // An int is stored as REG_DWORD, the form ReadDword reads back.
                    regkey.SetValue(valueName, number);
                }
                catch
                {
                }
                finally
                {
                    regkey.Close();
                    regkey.Dispose();
                }
            }
        }
        public static void WriteGuid(string subKey, string valueName, Guid guid)
        {
            RegistryKey regkey = RegistryHive.OpenSubKey(BaseKey + @"\" + subKey, true);
            if (regkey == null)
            {
                regkey = RegistryHive.CreateSubKey(BaseKey + @"\" + subKey);
            }
            if (regkey != null)
            {
                try
                {
                    // A Guid is neither an int nor a string, so SetValue stores its ToString text
                    // as REG_SZ, which is the form ReadGuid parses.
                    regkey.SetValue(valueName, guid);
                }
                catch
                {
                }
                finally
                {
                    regkey.Close();
                    regkey.Dispose();
                }
            }
        }
        public static void WriteString(string subKey, string valueName, string str)
        {
            RegistryKey regkey = RegistryHive.OpenSubKey(BaseKey + @"\" + subKey, true);
            if (regkey == null)
            {
                regkey = RegistryHive.CreateSubKey(BaseKey + @"\" + subKey);
            }
            if (regkey != null)
            {
                try
                {
                    // A null str makes SetValue throw ArgumentNullException, which the empty catch
                    // swallows, so any previous value stays in place.
                    regkey.SetValue(valueName, str);
                }
                catch
                {
                }
                finally
                {
                    regkey.Close();
                    regkey.Dispose();
                }
            }
        }

        /// <summary>
        /// Makes sure the key exists without writing a value; the handle is needed only for the
        /// open or create and is disposed straight away.
        /// </summary>
        public static void CreateKey(string subKey)
        {
            RegistryKey regkey = RegistryHive.OpenSubKey(BaseKey + @"\" + subKey, true);
            if (regkey == null)
            {
                regkey = RegistryHive.CreateSubKey(BaseKey + @"\" + subKey);
            }
            if (regkey != null)
            {
                regkey.Dispose();
            }
        }
    }
}
