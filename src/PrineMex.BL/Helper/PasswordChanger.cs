/*
 * Generates random passwords, rewrites a named connection string in a config file given by path,
 * and switches protection of the connectionStrings section in PrineMex.exe.config, which sits
 * beside the executing assembly. Both config edits open the file through an
 * ExeConfigurationFileMap and save it back. Any exception in those edits is logged at Info level
 * and swallowed, so callers never see a failure.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using PrineMex.Utilities.License;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.Helper
{
    /// <summary>
    /// Contains PasswordChanger
    /// </summary>
    public static partial class PasswordChanger
    {
        /// <summary>
        /// Update sql user details to a starter account.
        /// </summary>
        /// <returns></returns>
        public static void ChangeDefaultPassword(ref IDbConnection starterSqlCon, ref string connectionString, ILicenseCache licenseCache)
        {
            // Both arguments are passed by ref, so the core routine can hand a replaced connection
            // and connection string back to the caller.
            ChangeDefaultPasswordCore(ref starterSqlCon, ref connectionString, licenseCache);
        }

        /// <summary>
        /// Changes the connection settings in the configuration file.
        /// </summary>
        /// <param name="appConfigPath">The application configuration path.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        internal static void ChangeConnectionString(string appConfigPath, string key, string value)
        {
            // A missing key also ends up in the catch: the ConnectionStrings indexer returns null
            // for an unknown name, so setting ConnectionString throws. The caller cannot tell
            // whether the file changed.
            try
            {
                // Mapping the file by path lets this edit any config file, not only the running
                // process's own configuration.
                System.Configuration.ExeConfigurationFileMap map = new System.Configuration.ExeConfigurationFileMap();
                map.ExeConfigFilename = appConfigPath;
                System.Configuration.Configuration configuration = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
                configuration.ConnectionStrings.ConnectionStrings[key].ConnectionString = value;
                configuration.Save();
            }
            catch (Exception ex)
            {
                Logging.Info(ex, "Unable to change sql password.");
            }
        }

        /// <summary>
        /// Generate a random string in the format, to generate password.
        /// </summary>
        /// <param name="length">Length of the string</param>
        /// <returns>generate sql password</returns>
        public static string GenerateRandomString(int length)
        {
            // The result has exactly length characters. A length of 0 returns an empty string, and
            // a negative length throws when the array is allocated.
            char[] randomTxt = new char[length];
            // One generator serves every character and is disposed after the loop.
            using (RandomNumberGenerator r = RandomNumberGenerator.Create())
            {
                for (int i = 0; i < length; i++)
                {
                    // The character set rotates with i % 4: two letter sets, then digits, then
                    // symbols. For example, length 6 uses sets 0,1,2,3,0,1, which gives exactly
                    // one digit and one symbol.
                    switch (i % 4)
                    {
                        case 0:
                            randomTxt[i] = PickRandomChar(r, "hGlBkMpPqQrRsSw");
                            break;
                        case 1:
                            randomTxt[i] = PickRandomChar(r, "DeiaZCYdmfGHJnt");
                            break;
                        case 2:
                            randomTxt[i] = PickRandomChar(r, "23456789");
                            break;
                        case 3:
                            randomTxt[i] = PickRandomChar(r, "!$()=?*");
                            break;
                    }
                }
            }
            return new string(randomTxt);
        }

        /// <summary>
        /// Picks a random character from the given characters.
        /// </summary>
        private static char PickRandomChar(RandomNumberGenerator random, string characters)
        {
            // Four random bytes are read as a uint, and the remainder by the set size picks the
            // index. For example, 17 with the eight-character digit set gives index 1, the second
            // digit.
            byte[] buffer = new byte[4];
            random.GetBytes(buffer);
            return characters[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)characters.Length)];
        }

        /// <summary>
        /// Encrypt connection string settings.
        /// </summary>
        public static void EncryptConnectionString()
        {
            // The config path is built from the directory of the executing assembly. If that file
            // does not exist, the method returns without touching anything.
            string assemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string appConfigPath = Path.Combine(assemblyFolder, "PrineMex.exe.config");
            var encrypt = false; //Default false
            if (!File.Exists(appConfigPath))
            {
                //Exit if config not found!
                return;
            }

            try
            {

                ExeConfigurationFileMap map = new ExeConfigurationFileMap();
                map.ExeConfigFilename = appConfigPath;
                System.Configuration.Configuration configuration = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
                // The flag becomes true only when the setting equals "true" exactly,
                // case-sensitive. A missing setting or any other value leaves it false. The
                // setting is read from the running process's own AppSettings, not from the mapped
                // file.
                if (ConfigurationManager.AppSettings["EncryptConnectionString"] != null && ConfigurationManager.AppSettings["EncryptConnectionString"] == "true")
                {
                    encrypt = true;
                }
                var myConfig = configuration.GetSection("connectionStrings") as ConnectionStringsSection;

                // A file with no connectionStrings section is left unchanged.
                if (myConfig == null) return;

                if (myConfig.SectionInformation.IsProtected)
                {
                    if (!encrypt) return;
                    myConfig.SectionInformation.UnprotectSection();
                    configuration.Save();
                }
                else
                {
                    if (encrypt) return;
                    myConfig.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");
                    configuration.Save();
                }
            }
            catch (Exception ex)
            {
                // Failures are logged at Info level and not rethrown.
                Logging.Info(ex, "Unable to change sql password.");
            }
        }
    }
}
