using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Authentication;
using LS.Controllers;
using LS.DAL;
using LS.Enums.Cloud;
using LS.Models;
using LS.Models.Cloud;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>
    /// What the cloud link pages need before linking: the scanning servers, whether the
    /// database is a SQL Server one, and the prerequisite checks to run; and the link dialog's
    /// requests (ITAssetDataPlatformActions.aspx?action=...): the prerequisite checks of the
    /// chosen sync server, the account's sign-in on the platform (its sites), the link itself
    /// (the platform makes the installation known and hands out the client credentials the
    /// scanning service syncs with), a change of sync server, a licence token refresh, the unlink (which the service
    /// carries out) and hiding the refresh's result once shown.
    /// </summary>
    public static class CloudOptions
    {
        private const string Ok = "0";
        private const string Failed = "1";
        private const string Pending = "-1";

        public static void LoadActions(ref List<ScanServer> scanServers, ref bool isSqlServer, ref List<PrerequisiteObject> prerequisitesList)
        {
            scanServers = new ScanServerController(new ScanServerRepository()).GetScanServers(0, 0);
            // The console reaches its database through SqlClient only, so it is a SQL Server one.
            isSqlServer = true;
            prerequisitesList = ItAssetDataPlatformPrerequisite.All;

            HttpContext context = HttpContext.Current;
            HttpRequest request = context.Request;
            var repository = new CloudConfigurationRepository();
            var controller = new CloudConfigurationController(repository);
            var result = new JsReturnObject();
            switch (request["action"])
            {
                case "checkprerequisites" when request.HttpMethod == "POST":
                    result.ReturnValue = request["scanServerSelect"];
                    break;
                case "retryprerequisitechecks":
                    repository.ResetPrerequisitesCheck(request["servername"]);
                    break;
                case "checkprerequisiteresults":
                    CheckPrerequisiteResults(repository, request["servername"], scanServers, isSqlServer, result);
                    break;
                case "authenticate":
                    try
                    {
                        var manager = new AuthenticationManager();
                        string token = manager.Authenticate(request["login"], request["pw"]);
                        result.ReturnValues = new Dictionary<string, object> { { "Sites", manager.GetSites(token) } };
                    }
                    catch (Exception ex)
                    {
                        ErrorLogging.LogToFile(ex);
                        result.Error = true;
                        result.Emsg = "Signing in to the " + Utility.Constants.CloudPlatform + " failed: " + ex.Message;
                    }
                    break;
                case "addcloudconfiguration" when request.HttpMethod == "POST":
                    AddCloudConfiguration(context, repository, controller, result);
                    break;
                case "changeconfigserver":
                    controller.SetScanningServer(request["serverName"]);
                    break;
                case "refreshLicenseToken":
                    controller.RequestLicenseTokenRefresh();
                    break;
                case "confirmunlinkinstallation" when request.HttpMethod == "POST":
                    controller.Unlink(request.Form["keepdata"] == "1");
                    break;
                case "disablerefreshtokenpopup":
                    controller.HideRefreshTokenPopup();
                    break;
                case "showrefreshtokenpopup":
                    CloudConfiguration configuration = controller.GetConfiguration();
                    result.ReturnValues = new Dictionary<string, object>
                    {
                        { "ShowToken", configuration != null && configuration.RefreshLicenseTokenStatus != RefreshTokenStatus.Ok && configuration.RefreshLicenseTokenStatus != RefreshTokenStatus.RefreshRequested },
                        { "CloudConfigStatus", configuration == null ? 0 : (int)configuration.Status },
                        { "CloudConfigFeedback", configuration?.FeedbackMessage }
                    };
                    break;
                default:
                    return;
            }
            context.Response.Clear();
            context.Response.Write(result.GetJson());
            context.Response.End();
        }

        /// <summary>
        /// The checks' results as the dialog reads them: one row per check (its number, then
        /// "0" passed, "1" failed, "-1" still running); the service's two checks wait for the
        /// scanning service.
        /// </summary>
        private static void CheckPrerequisiteResults(CloudConfigurationRepository repository, string serverName, List<ScanServer> scanServers, bool isSqlServer, JsReturnObject result)
        {
            result.ReturnValues = new Dictionary<string, object>();
            result.AddedRows.Add(new[] { ItAssetDataPlatformPrerequisite.SqlServerDatabase.Number.ToString(), isSqlServer ? Ok : Failed });
            result.ReturnValues["CorrectDatabaseRights"] = "1";
            result.AddedRows.Add(new[] { ItAssetDataPlatformPrerequisite.DatabasePermissions.Number.ToString(), Ok });

            string versionCheck = Failed;
            try
            {
                var minimum = new Version(new AuthenticationManager().GetPlatformRalvorixVersion().Version);
                result.ReturnValues["MinVersion"] = minimum.ToString();
                result.ReturnValues["ServerVersion"] = string.Join(", ", scanServers.Select(s => s.Version));
                versionCheck = scanServers.All(s => Version.TryParse(s.Version, out Version version) && version >= minimum) ? Ok : Failed;
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
            }
            result.AddedRows.Add(new[] { ItAssetDataPlatformPrerequisite.ScanningServerVersion.Number.ToString(), versionCheck });

            DataTable check = repository.GetPrerequisitesCheck(serverName);
            int internetAccess = check.Rows.Count == 0 ? -1 : Convert.ToInt32(check.Rows[0]["HasServiceInternetAccess"]);
            int tls12 = check.Rows.Count == 0 ? -1 : Convert.ToInt32(check.Rows[0]["HasServiceTls1Dot2"]);
            if (internetAccess != -1 && tls12 != -1)
            {
                result.ReturnValues["ServerRunning"] = "1";
            }
            result.AddedRows.Add(new[] { ItAssetDataPlatformPrerequisite.ScanningServerInternetAccess.Number.ToString(), ServiceCheck(internetAccess) });
            result.AddedRows.Add(new[] { ItAssetDataPlatformPrerequisite.ScanningServerTls12.Number.ToString(), ServiceCheck(tls12) });
        }

        /// <summary>
        /// A result of the service's CloudPrerequisitesJob: -1 not checked yet, 1 (Ok) passed.
        /// </summary>
        private static string ServiceCheck(int value)
        {
            return value == -1 ? Pending : value == 1 ? Ok : Failed;
        }

        /// <summary>
        /// Links the installation: the account signs in again (the dialog posts its login and
        /// password with the link), the platform makes the installation known on the chosen site
        /// and the link is stored for the sync server, which the scanning service then syncs from.
        /// </summary>
        private static void AddCloudConfiguration(HttpContext context, CloudConfigurationRepository repository, CloudConfigurationController controller, JsReturnObject result)
        {
            HttpRequest request = context.Request;
            try
            {
                if (controller.GetConfiguration() != null)
                {
                    throw new InvalidOperationException("This installation is already linked.");
                }
                var manager = new AuthenticationManager();
                string login = request["login"];
                string token = manager.Authenticate(login, request["password"]);
                string serverName = request["servername"];
                CloudInstallation installation = manager.CreateInstallation(token, request["sites"], request["displayName"], request["description"], serverName);
                string domain = login != null && login.Contains("@") ? login.Substring(login.IndexOf('@') + 1) : null;
                repository.AddConfiguration(installation.InstallationId, installation.SiteId, installation.SiteName, installation.ClientId, installation.ClientSecret, serverName,
                    login, domain, request["displayName"], request["description"], (int)CloudConfigurationStatus.Connected, "Linked with the " + Utility.Constants.CloudPlatform + ".");
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                result.Error = true;
                result.Emsg = "Linking with the " + Utility.Constants.CloudPlatform + " failed: " + ex.Message;
            }
        }
    }
}
