/*
 * Imports cloud connectivity details from a JSON file next to the executable into the database and
 * the application configuration. The file is read as a flat map of string keys to string values
 * and turned into a CloudConfiguration with push-to-cloud enabled. The LecEnvironment app setting
 * is then rewritten, and the configuration row is saved on the caller's connection. Once the save
 * returns a row with a positive id, the file is copied to an .old name and the original is
 * deleted, so later calls find nothing to import; after a failure the file stays and is tried
 * again.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Reflection;
using PrineMex.DL;
using PrineMex.DL.Repositories.Lec;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities;
using Newtonsoft.Json;
using Constants = PrineMex.LECServiceAgent.Constants;

namespace PrineMex.LECServiceAgent.BL;

public class LecConnectionManager : ILecConnectionManager
{
    #region Constructors

    public LecConnectionManager(IDB db, IDbContextFactory dbContextFactory)
    {
        _db = db ?? throw new ArgumentNullException(nameof(db));
        _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Every exception is logged and swallowed and the file is left in place; this includes a
    /// missing key, a malformed GUID or a non-numeric Status.
    /// </summary>
    public void ImportLecConnectionDetails(IDbConnection starterSqlCon, string alternatePath = null)
    {
        try
        {
            // Check for the existence of a file containing cloud connectivity details and insert into the database
            if (!string.IsNullOrEmpty(alternatePath))
            {
                // The alternate path is stored in the field, so it also applies to later calls on
                // this instance that pass no path.
                _importFileLocation = alternatePath;
            }

            // No file means there is nothing to do; this is the normal case after a successful
            // import.
            if (File.Exists(_importFileLocation))
            {
                Logging.LogSection(LogSection.ConsumersLecConnector, LogLevel.Debug, $"A file with {Constants.CloudAbbreviation} connection details exists. Starting to import it in the Database.");

                string fileContent = File.ReadAllText(_importFileLocation);
                var fileData = JsonConvert.DeserializeObject<Dictionary<string, string>>(fileContent);

                var cloudConfiguration = new CloudConfiguration
                {
                    EnablePushToCloud = true,
                    ClientKey = Guid.Parse(fileData["ClientKey"]),
                    InstallKey = Guid.Parse(fileData["InstallKey"]),
                    ClientName = fileData["ClientName"],
                    ScanningServerName = fileData["ScanningServerName"],
                    FeedbackMessage = fileData["FeedbackMessage"],
                    Status = (CloudConfigurationStatus)int.Parse(fileData["Status"]),
                    ClientId = fileData["ClientId"],
                    ClientSecret = fileData["ClientSecret"],
                    UserName = fileData["UserName"],
                    UserDomain = fileData["UserDomain"]
                };

                // OpenExeConfiguration opens the .config file that belongs to this executable
                // path; the setting is changed and saved before the database insert, so a failed
                // insert still leaves the new setting in place.
                var systemConfig = ConfigurationManager.OpenExeConfiguration(_systemConfigFile);
                systemConfig.AppSettings.Settings.Remove("LecEnvironment");
                // The old setting is always removed, then re-added in lower case unless the file
                // says None in any casing; for example "Prod" becomes "prod", and "NONE" leaves no
                // setting.
                if (string.Compare(fileData["LecEnvironment"], "None", StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    systemConfig.AppSettings.Settings.Add("LecEnvironment", fileData["LecEnvironment"].ToLowerInvariant());
                }

                systemConfig.Save(ConfigurationSaveMode.Modified);

                // The context wraps the connection passed in, not one opened through _db.
                using var context = new DatabaseContext(starterSqlCon);
                var repo = new CloudConfigurationRepository(_dbContextFactory);
                CloudConfiguration result = repo.AddAndSave(cloudConfiguration, context);

                // The file is archived only when the saved row has an id above zero; a null result
                // or an id of 0 leaves it for another import attempt.
                if (result != null && result.CloudConfigurationId > 0)
                {
                    // Every ".json" in the path is replaced, so ...\CloudConnection.json becomes
                    // ...\CloudConnection.old; the content is written there before the original is
                    // deleted.
                    string archiveFile = _importFileLocation.Replace(".json", ".old");
                    Logging.LogSection(LogSection.ConsumersLecConnector, LogLevel.Debug, $"Import of {Constants.CloudAbbreviation} connection details succeeded, the file will be renamed to {archiveFile}.");

                    File.WriteAllText(archiveFile, fileContent);
                    File.Delete(_importFileLocation);

                    Logging.LogSection(LogSection.ConsumersLecConnector, LogLevel.Debug, $"The {Constants.CloudAbbreviation} connection file was renamed.");
                }
            }
        }
        catch (Exception ex)
        {
            Logging.LogSection(LogSection.ConsumersLecConnector, LogLevel.Error, ex, $"Import of {Constants.CloudAbbreviation} connection details failed.");
        }
    }

    #endregion

    #region Private Variables

    private readonly IDB _db;
    private readonly IDbContextFactory _dbContextFactory;

    /// <summary>
    /// The default import file, resolved once per instance from the folder of the executing
    /// assembly.
    /// </summary>
    private string _importFileLocation = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "CloudConnection.json");
    private string _systemConfigFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "PrineMex.exe");

    #endregion
}
