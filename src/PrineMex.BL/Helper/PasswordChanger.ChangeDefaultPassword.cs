using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using PrineMex.Utilities.License;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.Helper
{
    public static partial class PasswordChanger
    {
        /// <summary>
        /// Gives the SQL login of a fresh installation that still has a blank password a random one: the login is
        /// altered on the server, the connection string of the service's configuration file is rewritten and the
        /// connection is reopened with the new string. Windows authentication and logins with a password are left
        /// as they are.
        /// </summary>
        private static void ChangeDefaultPasswordCore(ref IDbConnection starterSqlCon, ref string connectionString, ILicenseCache licenseCache)
        {
            var builder = new SqlConnectionStringBuilder(connectionString);
            if (builder.IntegratedSecurity || string.IsNullOrEmpty(builder.UserID) || !string.IsNullOrEmpty(builder.Password))
                return;

            try
            {
                var password = GenerateRandomString(20);
                using (var command = starterSqlCon.CreateCommand())
                {
                    command.CommandText = "DECLARE @sql nvarchar(max) = N'ALTER LOGIN ' + QUOTENAME(@login) + N' WITH PASSWORD = ' + QUOTENAME(@password, ''''); EXEC (@sql)";
                    command.Parameters.Add(new SqlParameter("@login", builder.UserID));
                    command.Parameters.Add(new SqlParameter("@password", password));
                    command.ExecuteNonQuery();
                }

                var oldConnectionString = connectionString;
                builder.Password = password;
                connectionString = builder.ConnectionString;

                var appConfigPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "PrineMex.exe.config");
                var entry = ConfigurationManager.ConnectionStrings.Cast<ConnectionStringSettings>().FirstOrDefault(c => c.ConnectionString == oldConnectionString);
                if (entry != null && File.Exists(appConfigPath))
                    ChangeConnectionString(appConfigPath, entry.Name, connectionString);

                starterSqlCon.Close();
                starterSqlCon.ConnectionString = connectionString;
                starterSqlCon.Open();
            }
            catch (Exception ex)
            {
                Logging.Info(ex, "Unable to change sql password.");
            }
        }
    }
}
