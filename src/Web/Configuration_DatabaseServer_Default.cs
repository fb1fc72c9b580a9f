/*
 * Loads one scan server's stored configuration into the form controls of a settings page, and
 * writes the posted form back when the request asks to save. Page_Load takes the server name from
 * the request, reads the auto-update values into public fields, redirects away when no server is
 * named, runs UpdateFunction when a non-empty "save" value is present, and then calls GetServers.
 * FillFormOptions fills each control from a config key, using 9999 as the stored value that means
 * an age-based cleanup is switched off. UpdateFunction checks CSRF and a request checksum, writes
 * every control back under the same keys, rewrites the local settings file and redirects to the
 * same URL.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using System.IO;
using Ralvorix.Utilities;
using InSystem;

public partial class Configuration_DatabaseServer_Default : BasePage
{

    /// <summary>
    /// True when the running AppVersion is at least the version in which auto-update was
    /// introduced; set on every Page_Load.
    /// </summary>
    public bool ShowAutoUpdateSection;
    /// <summary>
    /// Raw stored value, or an empty string when the key has no value; read on each Page_Load
    /// before any save runs.
    /// </summary>
    public string AutoUpdateMaintenancePeriod;

    public string Fetcher;
    /// <summary>
    /// True when either the critical or the non-critical auto-update flag is stored as true for the
    /// requested server.
    /// </summary>
    public bool AreAutoUpdatesEnabled;

    protected void Page_Load(object sender, EventArgs e)
    {
        // A plain ordering comparison, so an AppVersion equal to the introduction version also
        // shows the section.
        ShowAutoUpdateSection = VersionChecker.AutoUpdateIntroducedInVersion <= AppVersion;

        // Read through the HttpRequest indexer, so the name may come from the query string, the
        // form, cookies or server variables, and is null when none has it.
        var servername = Page.Request["server"];

        // These reads run before the empty-name check, so with no server they are called with a
        // null or empty name.
        AutoUpdateMaintenancePeriod = ConfigOption.GetConfig(Connection, servername, "AutoUpdateMaintenancePeriod", "");
        Fetcher = ConfigOption.GetConfig(Connection, servername, "AutoUpdateFetcher", "");
        var criticalUpdates = ConfigOption.GetConfigBool(Connection, servername, "AutoUpdateCriticalUpdates", false);
        var nonCriticalUpdates = ConfigOption.GetConfigBool(Connection, servername, "AutoUpdateNonCriticalUpdates", false);
        AreAutoUpdatesEnabled = (criticalUpdates || nonCriticalUpdates);

        // Response.Redirect with only a URL ends the response, so when no server is named nothing
        // after this runs.
        if (string.IsNullOrEmpty(servername))
        {
            Response.Redirect(GetScanServer());
        }
        // Saving needs a "save" value that is neither missing nor empty; any other value starts
        // the write path.
        if (Request["save"] != "" && Request["save"] != null)
        {
            UpdateFunction(servername);
        }
        // Runs on every request that is not redirected, whether or not a save was attempted.
        GetServers();
    }

    /// <summary>
    /// Sets every control from the stored options of the given server. The whole body sits in one
    /// try with an empty catch, so the first exception stops filling at that point and leaves every
    /// later control as it was, with no message shown.
    /// </summary>
    public override void FillFormOptions(string server)
    {
        try
        {
            // ACTIVE DIRECTORY OPTIONS

            SADDCOMP.Checked = ParseConfigBool(ConfigOption.GetConfig(Connection, server, "ScanADDisabled"));
            // ParseConfigBool turns a missing or unreadable value into false, so these boxes start
            // unchecked unless a value parsing as true is stored.
            SADDUSER.Checked = ParseConfigBool(ConfigOption.GetConfig(Connection, server, "ScanADDisabledUser"));
            ScanLastLogon.Checked = ParseConfigBool(ConfigOption.GetConfig(Connection, server, "ScanADLastLogon"));
            MAKEACTIVE.Checked = ParseConfigBool(ConfigOption.GetConfig(Connection, server, "MakeNonActiveActive"));

            // A stored number other than 9999 checks the box and keeps the number; 9999 or a
            // missing key unchecks it and shows 30 instead. Example: stored "45" gives checked
            // with 45, stored "9999" gives unchecked with 30. UpdateFunction writes 9999 back
            // whenever the box is unchecked.
            NACOMPDAYS.Text = Convert.ToString(ConfigOption.GetConfig(Connection, server, "SetNonActiveIfNotSeenInLastXDays", "9999"));
            NACOMP.Checked = NACOMPDAYS.Text != "9999";
            NACOMPDAYS.Text = !NACOMP.Checked ? "30" : NACOMPDAYS.Text;

            // Same 9999 convention as the block above, for removing assets not found.
            DELCOMPDAYS.Text =
                Convert.ToString(ConfigOption.GetConfig(Connection, server, "DelAssetsNotADFoundInLastXDays", "9999"));
            DELCOMP.Checked = DELCOMPDAYS.Text != "9999";
            DELCOMPDAYS.Text = !DELCOMP.Checked ? "30" : DELCOMPDAYS.Text;

            // Same 9999 convention, for the variant of the setting whose key carries the
            // _AssetRadar suffix.
            NonActiveAssetRadarCompDays.Text = Convert.ToString(ConfigOption.GetConfig(Connection, server, "SetNonActiveIfNotSeenInLastXDays_AssetRadar", "9999"));
            NonActiveAssetRadarComp.Checked = NonActiveAssetRadarCompDays.Text != "9999";
            NonActiveAssetRadarCompDays.Text = !NonActiveAssetRadarComp.Checked ? "30" : NonActiveAssetRadarCompDays.Text;

            DelAssetRadarDays.Text = Convert.ToString(ConfigOption.GetConfig(Connection, server, "DelAssetsNotADFoundInLastXDays_AssetRadar", "9999"));
            DelAssetRadarComp.Checked = DelAssetRadarDays.Text != "9999";
            DelAssetRadarDays.Text = !DelAssetRadarComp.Checked ? "30" : DelAssetRadarDays.Text;

            // Same 9999 convention, for the key with the _AssetRadar_UnknownOnly suffix.
            NonActiveAssetRadarCompUnknownOnlyDays.Text =
                Convert.ToString(ConfigOption.GetConfig(Connection, server,
                    "SetNonActiveIfNotSeenInLastXDays_AssetRadar_UnknownOnly", "9999"));
            NonActiveAssetRadarCompUnknownOnly.Checked = NonActiveAssetRadarCompUnknownOnlyDays.Text != "9999";
            NonActiveAssetRadarCompUnknownOnlyDays.Text = !NonActiveAssetRadarCompUnknownOnly.Checked
                ? "30"
                : NonActiveAssetRadarCompUnknownOnlyDays.Text;

            // Same 9999 convention, for the deletion key with the _AssetRadar_UnknownOnly suffix.
            DelAssetRadarCompUnknownOnlyDays.Text =
              Convert.ToString(ConfigOption.GetConfig(Connection, server, "DelAssetsNotADFoundInLastXDays_AssetRadar_UnknownOnly", "9999"));
            DelAssetRadarCompUnknownOnly.Checked = DelAssetRadarCompUnknownOnlyDays.Text != "9999";
            DelAssetRadarCompUnknownOnlyDays.Text = !DelAssetRadarCompUnknownOnly.Checked
                ? "30"
                : DelAssetRadarCompUnknownOnlyDays.Text;

            // Plain flag options read through ParseConfigBool; each has a matching write in
            // UpdateFunction under the same key.
            RMADCOMP.Checked = ParseConfigBool(ConfigOption.GetConfig(Connection, server, "ScanADRMOADCOMP"));
            NAADCOMP.Checked = ParseConfigBool(ConfigOption.GetConfig(Connection, server, "ScanADNAADCOMP"));
            RMDICOMP.Checked = ParseConfigBool(ConfigOption.GetConfig(Connection, server, "ScanADRMOADCOMPDIS"));
            NADICOMP.Checked = ParseConfigBool(ConfigOption.GetConfig(Connection, server, "ScanADNAOADCOMPDIS"));
            REFRADCOMP.Checked = ParseConfigBool(ConfigOption.GetConfig(Connection, server, "ScanADRAADCOMP"));
            DELSCCMCOMP.Checked = ParseConfigBool(ConfigOption.GetConfig(Connection, server, "ScanADDELSCCM"));
            // No 9999 convention here: the day count shows as stored, 30 by default, and is
            // written back exactly as typed.
            DELSCCMCOMPDAYS.Text = Convert.ToString(ConfigOption.GetConfig(Connection, server, "SCCMAssetsNotSCCMScanedInDays", "30"));

            //AD USER OPTIONS
            RMADUSER.Checked = ParseConfigBool(ConfigOption.GetConfig(Connection, server, "ScanADRMOADUSER"));
            RMDIUSER.Checked = ParseConfigBool(ConfigOption.GetConfig(Connection, server, "ScanADRMOADUSERDIS"));
            REFRADUSERS.Checked = ParseConfigBool(ConfigOption.GetConfig(Connection, server, "ScanADRAADUSER"));

            //HISTORY TABLE DATA
            DELHISTDAYS.Text = Convert.ToString(ConfigOption.GetConfig(Connection, server, "DelHistoryInDays", "9999"));
            DELHIST.Checked = DELHISTDAYS.Text != "9999";
            DELHISTDAYS.Text = !DELHIST.Checked ? "30" : DELHISTDAYS.Text;

            // These retention counts have no on/off box: the stored text, or the default shown,
            // goes straight into the text box.
            DELEVENTDAYS.Text = Convert.ToString(ConfigOption.GetConfig(Connection, server, "DelEventsInDays", "90"));
            DELSYSLOGDAYS.Text = Convert.ToString(ConfigOption.GetConfig(Connection, server, "DelSyslogInDays", "90"));
            DELLOGONINFO.Text = Convert.ToString(ConfigOption.GetConfig(Connection, server, "DellogonInfoInDays", "90"));
            DELUptimeDays.Text = Convert.ToString(ConfigOption.GetConfig(Connection, server, "DelUptimeInDays", "30"));
            DELDEPLOYMENTLOGDAYS.Text = Convert.ToString(ConfigOption.GetConfig(Connection, server, "DelDeploymentLogInDays", "30"));
            delconfigurationlogdays.Text = Convert.ToString(ConfigOption.GetConfig(Connection, server, "delconfigurationlogdays", "30"));
            delloginlogdays.Text = Convert.ToString(ConfigOption.GetConfig(Connection, server, "delloginlogdays", "30"));
            delPerformanceCounterDays.Text =
                Convert.ToString(ConfigOption.GetConfig(Connection, server, "delPerformanceCounterDays", "90"));
            delWindowsClusterLogsDays.Text =
                Convert.ToString(ConfigOption.GetConfig(Connection, server, "delWindowsClusterLogsDays", "30"));
            delHyperVLogsDays.Text =
                Convert.ToString(ConfigOption.GetConfig(Connection, server, "delHyperVLogsDays", "30"));
            DelAssetRadarLogDays.Text =
                Convert.ToString(ConfigOption.GetConfig(Connection, server, "DelAssetRadarLogsDays", "30"));

            //PROXY
            enableProxy.Checked = Convert.ToString(ConfigOption.GetConfig(Connection, server, "ProxyInUse","false")) == "true";
            proxyName.Text = Convert.ToString(ConfigOption.GetConfig(Connection, server, "ProxyServer"));
            proxyPort.Text = Convert.ToString(ConfigOption.GetConfig(Connection, server, "ProxyPort", "80"));
            ProxyTimeout.Text = Convert.ToString(ConfigOption.GetConfig(Connection, server, "ProxyTimeOut", "0"));

            // Proxy authentication is stored as "1" or "0", not as a boolean word, and only "1"
            // checks the box.
            enableProxyAuth.Checked =
                Convert.ToString(ConfigOption.GetConfig(Connection, server, "UseProxyAuthentication","0")) == "1";
            proxyLogin.Text = Convert.ToString(ConfigOption.GetConfig(Connection, server, "ProxyUsername"));
            // The stored password is never put into the text box. The box shows the "*****"
            // placeholder, and UpdateFunction replaces the password only when the submitted text
            // differs from it.
            var storedProxyPassword = ConfigOption.GetConfig(Connection, server, "ProxyPassword", "");
            proxyPassword.Text = "*****";
            var cu = new CryptUtility();
            // Encrypts the stored password with values from application and session state. If
            // either entry is missing, the ToString call throws, the empty catch ends the fill
            // here, and the remaining controls stay unset.
            proxyhash.Text = cu.Encrypt(storedProxyPassword ?? "", Application[server + LastInitTime].ToString(), Session["Salt"].ToString());
            proxyDomain.Text = Convert.ToString(ConfigOption.GetConfig(Connection, server, "ProxyDomain"));

            // LOGGING
            KEEPSCANLOGS.Checked = Convert.ToString(ConfigOption.GetConfig(Connection, server, "KeepScanLogs_AssetScanLog", "false")) == "true"; ;
            DELETESCANLOGS.Checked = Convert.ToString(ConfigOption.GetConfig(Connection, server, "KeepScanLogs_DeleteOldRecords", "false")) == "true";
            KEEPSCANLOGSDAYS.Text = Convert.ToString(ConfigOption.GetConfig(Connection, server, "KeepScanLogsDays", "30"));

            // WARRANTY TRACKING
            enableWarrantyScanning.Checked = Convert.ToString(ConfigOption.GetConfig(Connection, server, "ScanWarranty", "false")) == "true";

            // EVENTLOG SCANNING
            chkscanevwarning.Checked = Convert.ToString(ConfigOption.GetConfig(Connection, server, "ScanNEvents_Warning", "false")) == "true";
            chkscanevinformation.Checked = Convert.ToString(ConfigOption.GetConfig(Connection, server, "ScanNEvents_Information", "false")) == "true";
            chkscanevsuccess.Checked = Convert.ToString(ConfigOption.GetConfig(Connection, server, "ScanNEvents_SuccessAudit", "false")) == "true";
            chkscanevfailure.Checked = Convert.ToString(ConfigOption.GetConfig(Connection, server, "ScanNEvents_FailureAudit", "false")) == "true";

            // AUTO-UPDATE
            var criticalUpdates = ConfigOption.GetConfigBool(Connection, server, "AutoUpdateCriticalUpdates", false);
            var nonCriticalUpdates = ConfigOption.GetConfigBool(Connection, server, "AutoUpdateNonCriticalUpdates", false);

            chkinstallcriticalupdates.Checked = criticalUpdates;
            chkinstallnoncriticalupdates.Checked = nonCriticalUpdates;

            // SERVICE OPTIONS
            Listenport.Text = ConfigOption.GetConfig(Connection, server, "ListenPort", "9524");
            ConcurrentThreads.Text = ConfigOption.GetConfig(Connection, server, "Threads", "6");
            IPscanThreads.Text = ConfigOption.GetConfig(Connection, server, "IPThreads", "5");
            MaxDeploymentThreads.Text = ConfigOption.GetConfig(Connection, server, "MaxDeploymentThreads", "5");

            // Convert.ToBoolean accepts only true or false words, ignoring case, and throws on
            // anything else. Such a value ends the fill here through the empty catch. The key is
            // spelled the same way in UpdateFunction, so reads and writes meet.
            UseFileEncryption.Checked = Convert.ToBoolean(ConfigOption.GetConfig(Connection, server, "UseFileEncyption", "true"));

            // RENAMING
            renamedComputerDetection.Checked =
                Convert.ToString(ConfigOption.GetConfig(Connection, server, "ScanRenamedComputerDetection", "false")) ==
                "true";

            // FALLBACK SCANNING
            fallbackScanning.Checked = Convert.ToString(ConfigOption.GetConfig(Connection, server, "EnableFallbackScanning", "false")) == "true";
        }
        catch
        {
        }
    }

    /// <summary>
    /// bool.TryParse ignores case and surrounding whitespace. Null, empty or any other text leaves
    /// result at its default of false, so "True" written by bool.ToString reads back as true.
    /// </summary>
    private static bool ParseConfigBool(string value)
    {
        bool result;
        bool.TryParse(value, out result);
        return result;
    }

    /// <summary>
    /// Joins the decimal character codes of the input, divides that number by 15, removes the
    /// decimal separator and keeps at most 10 characters. Example: "ab" gives "9798", 9798 / 15 =
    /// 653.2, which becomes "6532". Long inputs give quotients large enough that "R" formatting
    /// uses exponent notation, so E and + can appear in the kept characters. An input too long for
    /// the double range makes double.Parse fail. Null or empty input also throws, which is why the
    /// caller checks chkr first.
    /// </summary>
    private static string Checksum(string value)
    {
        var codes = string.Concat(value.Select(ch => ((int)ch).ToString(CultureInfo.InvariantCulture)));
        var result = (double.Parse(codes, CultureInfo.InvariantCulture) / 15).ToString("R", CultureInfo.InvariantCulture).Replace(".", "").Replace(",", "");
        return result.Length > 10 ? result.Substring(0, 10) : result;
    }

    /// <summary>
    /// Runs only when Page_Load sees a non-empty "save" value. The order is: the CSRF check, the
    /// checksum gate, all config writes, the settings-file rewrite, UpdateScanServerSettings, and
    /// finally a redirect.
    /// </summary>
    private void UpdateFunction(string server)
    {
        // Called outside the try, so anything it throws is not turned into the on-page error
        // message below.
        General.ValidateCsrf();
        try
        {
            // Writes happen only when chkr is present and chksm equals Checksum(chkr). Example:
            // chkr "ab" needs chksm "6532". Otherwise nothing is stored and an error message is
            // shown.
            if (!string.IsNullOrEmpty(Request["chkr"]) && Request["chksm"] == Checksum(Request["chkr"])) //Cross Website Request Forgery - CWE-352
            {
                // bool.ToString writes "True" or "False" with a capital letter, which
                // ParseConfigBool reads back without regard to case.
                DataUtility.UpdateConfig(Connection, server, "ScanADDisabled", SADDCOMP.Checked.ToString());
                DataUtility.UpdateConfig(Connection, server, "ScanADDisabledUser", SADDUSER.Checked.ToString());
                DataUtility.UpdateConfig(Connection, server, "ScanADLastLogon", ScanLastLogon.Checked.ToString());
                DataUtility.UpdateConfig(Connection, server, "MakeNonActiveActive", MAKEACTIVE.Checked.ToString());
                // Reverses the fill convention: an unchecked box stores 9999 whatever number is in
                // the text box, and a checked box stores the typed text.
                string nacomdays = NACOMP.Checked ? NACOMPDAYS.Text : "9999";
                DataUtility.UpdateConfig(Connection, server, "SetNonActiveIfNotSeenInLastXDays", nacomdays);
                string delcomdays = DELCOMP.Checked ? DELCOMPDAYS.Text : "9999";
                DataUtility.UpdateConfig(Connection, server, "DelAssetsNotADFoundInLastXDays", delcomdays);
              
                string nonActiveAssetRadarComp = NonActiveAssetRadarComp.Checked ? NonActiveAssetRadarCompDays.Text : "9999";
                DataUtility.UpdateConfig(Connection, server, "SetNonActiveIfNotSeenInLastXDays_AssetRadar", nonActiveAssetRadarComp);

                string delAssetRadarComp = DelAssetRadarComp.Checked ? DelAssetRadarDays.Text : "9999";
                DataUtility.UpdateConfig(Connection, server, "DelAssetsNotADFoundInLastXDays_AssetRadar", delAssetRadarComp);

                string nonActiveAssetRadarCompUnknownOnly = NonActiveAssetRadarCompUnknownOnly.Checked ? NonActiveAssetRadarCompUnknownOnlyDays.Text : "9999";
                DataUtility.UpdateConfig(Connection, server, "SetNonActiveIfNotSeenInLastXDays_AssetRadar_UnknownOnly", nonActiveAssetRadarCompUnknownOnly);

                string delAssetRadarCompUnknownOnly = DelAssetRadarCompUnknownOnly.Checked ? DelAssetRadarCompUnknownOnlyDays.Text : "9999";
                DataUtility.UpdateConfig(Connection, server, "DelAssetsNotADFoundInLastXDays_AssetRadar_UnknownOnly", delAssetRadarCompUnknownOnly);

                DataUtility.UpdateConfig(Connection, server, "ScanADRMOADCOMP", RMADCOMP.Checked.ToString());
                DataUtility.UpdateConfig(Connection, server, "ScanADNAADCOMP", NAADCOMP.Checked.ToString());
                DataUtility.UpdateConfig(Connection, server, "ScanADRMOADCOMPDIS", RMDICOMP.Checked.ToString());
                DataUtility.UpdateConfig(Connection, server, "ScanADNAOADCOMPDIS", NADICOMP.Checked.ToString());
                DataUtility.UpdateConfig(Connection, server, "ScanADRAADCOMP", REFRADCOMP.Checked.ToString());
                DataUtility.UpdateConfig(Connection, server, "ScanADDELSCCM", DELSCCMCOMP.Checked.ToString());
                // Day counts and other text fields are stored exactly as typed; this method does
                // no range or number check.
                DataUtility.UpdateConfig(Connection, server, "SCCMAssetsNotSCCMScanedInDays", DELSCCMCOMPDAYS.Text);
                DataUtility.UpdateConfig(Connection, server, "ScanADRMOADUSER", RMADUSER.Checked.ToString());
                DataUtility.UpdateConfig(Connection, server, "ScanADRMOADUSERDIS", RMDIUSER.Checked.ToString());
                DataUtility.UpdateConfig(Connection, server, "ScanADRAADUSER", REFRADUSERS.Checked.ToString());
                string delhistdays = DELHIST.Checked ? DELHISTDAYS.Text : "9999";
                DataUtility.UpdateConfig(Connection, server, "DelHistoryInDays", delhistdays);
                DataUtility.UpdateConfig(Connection, server, "DelEventsInDays", DELEVENTDAYS.Text);
                DataUtility.UpdateConfig(Connection, server, "DelSyslogInDays", DELSYSLOGDAYS.Text);
                DataUtility.UpdateConfig(Connection, server, "DellogonInfoInDays", DELLOGONINFO.Text);
                DataUtility.UpdateConfig(Connection, server, "DelUptimeInDays", DELUptimeDays.Text);
                DataUtility.UpdateConfig(Connection, server, "DelDeploymentLogInDays", DELDEPLOYMENTLOGDAYS.Text);
                DataUtility.UpdateConfig(Connection, server, "delconfigurationlogdays", delconfigurationlogdays.Text);
                DataUtility.UpdateConfig(Connection, server, "delloginlogdays", delloginlogdays.Text);
                DataUtility.UpdateConfig(Connection, server, "delPerformanceCounterDays", delPerformanceCounterDays.Text);
                DataUtility.UpdateConfig(Connection, server, "delWindowsClusterLogsDays", delWindowsClusterLogsDays.Text);
                DataUtility.UpdateConfig(Connection, server, "delHyperVLogsDays", delHyperVLogsDays.Text);
                DataUtility.UpdateConfig(Connection, server, "DelAssetRadarLogsDays", DelAssetRadarLogDays.Text);
                // Lowercase words are written here because FillFormOptions compares these keys
                // with "true" exactly.
                DataUtility.UpdateConfig(Connection, server, "ProxyInUse", enableProxy.Checked ? "true" : "false");
                DataUtility.UpdateConfig(Connection, server, "ProxyServer", proxyName.Text);
                DataUtility.UpdateConfig(Connection, server, "ProxyPort", proxyPort.Text);
                DataUtility.UpdateConfig(Connection, server, "ProxyTimeOut", ProxyTimeout.Text);
                DataUtility.UpdateConfig(Connection, server, "UseProxyAuthentication", enableProxyAuth.Checked ? "1" : "0");
                DataUtility.UpdateConfig(Connection, server, "ProxyUsername", proxyLogin.Text);
                // Keeps the stored password when the box still holds the placeholder. Clearing the
                // box stores an empty password, and typing "*****" itself is treated as no change.
                if (proxyPassword.Text != "*****")
                    DataUtility.UpdateConfig(Connection, server, "ProxyPassword", proxyPassword.Text);
                DataUtility.UpdateConfig(Connection, server, "ProxyDomain", proxyDomain.Text);
                DataUtility.UpdateConfig(Connection, server, "ScanWarranty", enableWarrantyScanning.Checked ? "true" : "false");
                DataUtility.UpdateConfig(Connection, server, "KeepScanLogs_AssetScanLog", KEEPSCANLOGS.Checked ? "true" : "false");
                DataUtility.UpdateConfig(Connection, server, "KeepScanLogs_DeleteOldRecords", DELETESCANLOGS.Checked ? "true" : "false");
                DataUtility.UpdateConfig(Connection, server, "KeepScanLogsDays", KEEPSCANLOGSDAYS.Text);
                DataUtility.UpdateConfig(Connection, server, "ScanNEvents_Warning", chkscanevwarning.Checked ? "true" : "false");
                DataUtility.UpdateConfig(Connection, server, "ScanNEvents_Information", chkscanevinformation.Checked ? "true" : "false");
                DataUtility.UpdateConfig(Connection, server, "ScanNEvents_SuccessAudit", chkscanevsuccess.Checked ? "true" : "false");
                DataUtility.UpdateConfig(Connection, server, "ScanNEvents_FailureAudit", chkscanevfailure.Checked ? "true" : "false");
                // Saved values reach Page_Load's auto-update fields only on the next request,
                // which the redirect below triggers.
                DataUtility.UpdateConfig(Connection, server, "AutoUpdateCriticalUpdates", chkinstallcriticalupdates.Checked ? "true" : "false");
                DataUtility.UpdateConfig(Connection, server, "AutoUpdateNonCriticalUpdates", chkinstallnoncriticalupdates.Checked ? "true" : "false");
                // Port and thread settings are stored as raw text, with no numeric parsing.
                DataUtility.UpdateConfig(Connection, server, "ListenPort", Listenport.Text);
                DataUtility.UpdateConfig(Connection, server, "Threads", ConcurrentThreads.Text);
                DataUtility.UpdateConfig(Connection, server, "IPThreads", IPscanThreads.Text);
                DataUtility.UpdateConfig(Connection, server, "MaxDeploymentThreads", MaxDeploymentThreads.Text);
                DataUtility.UpdateConfig(Connection, server, "UseFileEncyption", UseFileEncryption.Checked ? "true" : "false");
                DataUtility.UpdateConfig(Connection, server, "ScanRenamedComputerDetection", renamedComputerDetection.Checked ? "true" : "false");
                DataUtility.UpdateConfig(Connection, server, "EnableFallbackScanning", fallbackScanning.Checked ? "true" : "false");

                //overwrite settings file
                var pth = ServerPath(server) + "settings.sys";
                // Replace acts on every ".sys" in the whole path. Example: a path ending in
                // "+Services\settings.sys" becomes one ending in "settings.1.sys".
                if (pth.Contains("+Services"))
                    pth = pth.Replace(".sys", ".1.sys");
                // An existing file is overwritten; no file is created when none is there.
                if (File.Exists(pth))
                {
                    // Opening with append set to false truncates the file, so afterwards it holds
                    // only the single marker line.
                    using (StreamWriter d = new StreamWriter(pth, false))
                    {
                        d.WriteLine("/Overwrited by Database - Use the Configuration Center to create a signed file/"); d.Close();
                    }
                }
                // Runs only after every database write and the file step have completed without an
                // exception.
                UpdateScanServerSettings();
                // Sends the browser back to the same URL, so the page is then loaded with a GET
                // rather than showing the posted form.
                Response.Redirect(Request.Url.AbsoluteUri);
            }
            else
                ShowMessage("Something went wrong with this request!", "PostFout");
        }
        catch (Exception e)
        {
            // Any exception from the writes, the file step or the settings update is shown in the
            // message. Earlier UpdateConfig calls are not undone here, so part of a save may
            // remain stored.
            ShowMessage("Something went wrong while saving! </div><pre>" + e + "</pre>", "PostFout");
        }
    }
}
