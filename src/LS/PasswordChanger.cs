using System;
using System.Configuration;
using System.Web.Configuration;

namespace LS
{
    /// <summary>
    /// Protects the connection strings section of web.config, as the scanning service does with
    /// its own configuration file.
    /// </summary>
    public static class PasswordChanger
    {
        /// <summary>
        /// Encrypts the connectionStrings section with the DPAPI provider, or decrypts it when
        /// appSettings EncryptConnectionString is "true"; the file is saved only when the
        /// protection changes (the service's rule in PrineMex.BL.Helper.PasswordChanger).
        /// </summary>
        public static void EncryptConnectionString()
        {
            try
            {
                bool encrypt = ConfigurationManager.AppSettings["EncryptConnectionString"] != null && ConfigurationManager.AppSettings["EncryptConnectionString"] == "true";
                Configuration configuration = WebConfigurationManager.OpenWebConfiguration("~");
                var section = configuration.GetSection("connectionStrings") as ConnectionStringsSection;
                if (section == null)
                {
                    return;
                }
                if (section.SectionInformation.IsProtected)
                {
                    if (!encrypt) return;
                    section.SectionInformation.UnprotectSection();
                    configuration.Save();
                }
                else
                {
                    if (encrypt) return;
                    section.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");
                    configuration.Save();
                }
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Unable to encrypt the connection string.");
            }
        }
    }
}
