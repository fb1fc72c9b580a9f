/*
 * Renders an HTML fragment that tells the user a feature is unavailable under their license, or
 * that the asset limit is near, reached or exceeded. The case is chosen by the integer feature
 * request parameter cast to FeatureErrorType. The single render method first builds a base64
 * payload from license fields and the session asset count. It then writes one of two layouts: a
 * compact inline banner for four permission and feature-error types, or a one-row table with an
 * icon cell and a message cell for everything else. In the table layout, assetpage=1 replaces the
 * per-feature message with one generic message; otherwise a switch picks the text and the link
 * path, and most links carry the payload as their data value. Everything goes straight to the
 * writer, so each branch must leave the markup balanced.
 */
using System;
using System.Text;
using System.Resources;
using System.Web;
using LS.Enums;
using LS.Extensions;

namespace ASP
{
    /// <summary>
    /// Implements IRequiresSessionState, so ASP.NET acquires read-write session state for every
    /// request to this page before rendering.
    /// </summary>
    public class featureerror_aspx : global::System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
	
        /// <summary>
        /// Writes the whole fragment in document order with no return statement, so every path
        /// through the two layouts has to open and close its own tags; any exception thrown part
        /// way leaves the output cut off at that point.
        /// </summary>
        private void __Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
        {
    // The feature parameter must be an integer: int.Parse throws ArgumentNullException when it is
    // absent, FormatException when it is not numeric and OverflowException when it is out of
    // range. The enum cast accepts any integer, so a value with no named member takes the table
    // layout and, off the asset page, matches no case.
    FeatureErrorType feature = (FeatureErrorType) int.Parse(this.Request["feature"]);
    // The license comes from the application cache rather than being loaded per request; if the
    // cache hands back null, the property reads on the next line throw NullReferenceException.
    LS.License license = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
    // Joins OrderReference, Orderedby, Edition, Assets and the session asset count into a
    // query-style string, takes its UTF-8 bytes and base64-encodes them; for example, the three
    // bytes of a=1 become YT0x. String concatenation turns a null field or a missing session count
    // into an empty value instead of an exception. This one payload is reused as the data value of
    // most links below.
    var licenseJsonStringBase64 = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("pid=" + license.OrderReference + "&email=" + license.Orderedby + "&licensetype=" + license.Edition + "&assetlimit=" + license.Assets + "&assetcount=" + LS.User.Current().SessionObjects["assetcount"]));

    // These four types get the short inline banner with no icon or table; every other value,
    // including undefined ones, takes the else branch.
    if (feature == FeatureErrorType.LsFeatureError || feature == FeatureErrorType.AwsInsufficientPermissions || feature == FeatureErrorType.Office365InsufficientPermissions || feature == FeatureErrorType.UemInsufficientPermissions)
    {
        #region Displaying small banner showing a feature is disabled.
        __w.Write("\r\n    <div style=\"display:inline; color: #000000\"> Feature disabled - <a href=\"https://vendor.example/");
        // Picks the link's path segment by testing in order. The Uem description is used for
        // UemInsufficientPermissions, the Office365 description for its insufficient-permission
        // type, cloud-scanning for the AWS one, and VirtualEnvironments for LsFeatureError, the
        // only other type that reaches here. For example, AwsInsufficientPermissions fails the
        // first two tests and yields cloud-scanning.
        __w.Write(HttpUtility.HtmlEncode(feature == FeatureErrorType.UemInsufficientPermissions ? FeatureErrorType.Uem.GetDescription() :
                                         feature == FeatureErrorType.Office365InsufficientPermissions ? FeatureErrorType.Office365.GetDescription() :
                                         feature == FeatureErrorType.AwsInsufficientPermissions ? "cloud-scanning" : "VirtualEnvironments"));
        __w.Write("?data=");
        // HtmlEncode guards the href attribute; base64 text uses only letters, digits, plus, slash
        // and equals, which it leaves unchanged, so the payload appears exactly as produced.
        __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
        __w.Write("\" target=\"_blank\"><b style=\"color: #FF8A00;\">Enable this feature</b></a></div>\r\n");
        #endregion
    }
    else 
    {
        #region Displaying scan tree + asset page as non Gold
        // Table layout: an outer div classed licenseWarning wraps a one-row table whose first cell
        // holds the icon and whose second holds the message.
        __w.Write("\r\n    <div class=\"licenseWarning\" ");
        // Only the near-limit warning gets this id, the fixed-size centred table style and the
        // Hide control after the table; all three are written under the same test, so they always
        // appear together.
        __w.Write(feature == FeatureErrorType.ScanTreeNearLimit ? "id=\"licenseWarningBar\"" : "");
        __w.Write(" style=\"");
        // assetpage is compared with the literal string 1; any other value, or no value, gives the
        // normal per-feature layout.
        __w.Write(Request["assetpage"] == "1" ? "margin: 10px; " : "");
        // Exceeded and at-limit errors get a background whose first 6px are solid red and the rest
        // light grey; the gradient stops sit at the same point, so it draws a hard red left edge
        // rather than a blend.
        __w.Write(feature == FeatureErrorType.ScanTreeExceeded || feature == FeatureErrorType.ScanTreeAtLimit ? "background: linear-gradient(to right,  #ff0000 6px,#ff0000 6px,#eaeaea 6px,#eaeaea 100%);" : "");
        __w.Write("\">\r\n        <table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" ");
        __w.Write(feature == FeatureErrorType.ScanTreeNearLimit ? "style=\"margin: auto; width: 680px; height: 100px; font-size: 16px;\"" : "");
        __w.Write(">\r\n            <tr>\r\n                <td valign=\"middle\">\r\n                    ");

        //Determine the icon to display.
        string icon = Request["assetpage"] == "1" ? FeatureErrorType.FeatureDisabled.GetIcon() : feature.GetIcon();
  
        // The icon comes from the feature's GetIcon extension, except on the asset page, where the
        // FeatureDisabled icon replaces it whatever the feature.
        __w.Write("\r\n                    <img src=\"");
        // The path prefix is written unencoded, followed by images/ and the HTML-encoded icon file
        // name.
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/");
        __w.Write(HttpUtility.HtmlEncode(icon));
        __w.Write("\" ");
        __w.Write(icon == "Warning32.png" || icon == "Error24.png" ? "width=\"24\" height=\"24\"" : "width=\"24\" height=\"24\"");
        __w.Write(" hspace=\"4\" align=\"absbottom\"/>\r\n                </td>\r\n                <td style=\"width: 100%;\">\r\n                    ");

        //Determine the message to display.
        if (Request["assetpage"] == "1")
        {
            #region Asset Page
            // On the asset page every feature gets this one message and the switch below is
            // skipped; the link path is the feature's GetDescription text, HTML-encoded.
            __w.Write("\r\n                        You're missing out on additional information because of your license type.&nbsp;\r\n                        <a href=\"https://vendor.example/");
            __w.Write(HttpUtility.HtmlEncode(feature.GetDescription()));
            __w.Write("/?data=");
            __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
            __w.Write("\" target=\"_blank\"><b>Enable This Feature</b></a>\r\n                    ");
            #endregion
        }
        else
        {
            // Holds one case per message. A value with no case writes nothing, so the message cell
            // stays empty while the icon image tag has already been written.
            switch (feature)
            {
                // FeatureDisabled and Gold write identical text and the same link.
                case FeatureErrorType.FeatureDisabled:
                    #region Fully disable
                    __w.Write("\r\n                                    Some features are disabled for your license type. Learn how you can <a href=\"https://vendor.example/release-overview/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>enable these features</b></a>.\r\n                                    ");
                    break;
                #endregion
                case FeatureErrorType.Gold:
                    #region Gold
                    __w.Write("\r\n                                    Some features are disabled for your license type. Learn how you can <a href=\"https://vendor.example/release-overview/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>enable these features</b></a>.\r\n                                    ");
                    break;
                #endregion
                // Three types share one message; the ternary below sends ExchangeDisabled to the
                // Exchange path and both virtual types to VirtualEnvironments.
                case FeatureErrorType.VirtualEnvironments:
                case FeatureErrorType.VirtualHyperV:
                case FeatureErrorType.ExchangeDisabled:
                    #region Desktop
                    __w.Write("\r\n                                    This feature is disabled for your license type. Learn how you can <a href=\"https://vendor.example/");
                    __w.Write(feature == FeatureErrorType.ExchangeDisabled ? "Exchange" : "VirtualEnvironments");
                    __w.Write("/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>enable this feature</b>.</a>\r\n                                    ");
                    break;
                #endregion
                // Wrapped in an inline div fixed at 13px, so this message's size does not follow
                // the cell's font.
                case FeatureErrorType.AssetRadar:
                    #region Desktop
                    __w.Write("\r\n                                    <div style=\"display:inline; font-size:13px;\">This feature is disabled for your license type. Learn how you can <a href=\"https://vendor.example/release-overview/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>enable this feature</b>.</a></div>\r\n                                    ");
                    break;
                #endregion
                case FeatureErrorType.LsFeatureError:
                    #region HD Toolkit
                    __w.Write("\r\n                                    <div style=\"display:inline; color: #000000\"> Feature disabled - <a href=\"https://vendor.example/release-overview/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b >Enable this feature</b></a></div>\r\n                                    ");
                    break;
                #endregion
                // CustomInfo links to the same path as the CustomOID case further down, but uses
                // the license-type wording.
                case FeatureErrorType.CustomInfo:
                    #region Desktop
                    __w.Write("\r\n                                    This feature is disabled for your license type. Learn how you can <a href=\"https://vendor.example/CustomOID/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>enable this feature</b>.</a>\r\n                                    ");
                    break;
                #endregion
                case FeatureErrorType.LSAgent:
                    #region Desktop
                    __w.Write("\r\n                                    LsAgent Scanning is disabled. <a href=\"https://vendor.example/LsAgent/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                    break;
                #endregion
                case FeatureErrorType.CustomOID:
                    #region Desktop
                    __w.Write("\r\n                                    Custom OID Scanning is disabled. <a href=\"https://vendor.example/CustomOID/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                    break;
                #endregion
                case FeatureErrorType.Exchange:
                    #region Desktop
                    __w.Write("\r\n                                    Microsoft Exchange Server Information is disabled. <a href=\"https://vendor.example/Exchange/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b >Enable</b></a>\r\n                                    ");
                    break;
                #endregion
                case FeatureErrorType.VirtualOvirt:
                    #region Desktop
                    __w.Write("\r\n                                    VMware vCenter Scanning is disabled. <a href=\"https://vendor.example/VirtualEnvironments/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                    break;
                #endregion
                case FeatureErrorType.VirtualXen:
                    #region Desktop
                    __w.Write("\r\n                                    Citrix XenServer Scanning is disabled. <a href=\"https://vendor.example/VirtualEnvironments/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                    break;
                #endregion
                // Uses the same wording as the other license-type messages but at 12px inside an
                // inline div, and links to the LsAgent path.
                case FeatureErrorType.HDTAgentScann:
                    #region Right
                    __w.Write("\r\n                                    <div style=\"display:inline; font-size:12px;\">This feature is disabled for your license type. Learn how you can <a href=\"https://vendor.example/LsAgent/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>enable this feature</b>.</a></div>\r\n                                    ");
                    break;
                #endregion
                // Shows the licensed asset count and the percentage in use. AssetPercentageInUse
                // receives the session count, and both values are HTML-encoded as they are
                // written.
                case FeatureErrorType.LicenseWarning:
                    #region License warning
                    __w.Write("\r\n                                    <strong>License Warning</strong> | Your license is limited to ");
                    __w.Write(HttpUtility.HtmlEncode(license.Assets));
                    __w.Write(" assets. You've reached <b>");
                    // The (int) cast makes this case depend on the session count being present and
                    // of type int, whereas the payload at the top only concatenates it and so
                    // tolerates a missing value.
                    __w.Write(HttpUtility.HtmlEncode(license.AssetPercentageInUse((int)LS.User.Current().SessionObjects["assetcount"])));
                    __w.Write("&#37;</b>. | <a href=\"https://vendor.example/limitnear/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>Upgrade Your License</b></a>\r\n                                    ");
                    break;
                #endregion

                #region Asset radar close able warning message
                // Near-limit variant: after the percentage it closes the message cell and opens a
                // third cell for the upgrade button. The shared closing markup after the switch
                // therefore ends this extra cell instead of the message cell.
                case FeatureErrorType.ScanTreeNearLimit:
                    __w.Write("\r\n                                        <strong>License Warning</strong> | You've reached <b>");
                    __w.Write(HttpUtility.HtmlEncode(license.AssetPercentageInUse((int)LS.User.Current().SessionObjects["assetcount"])));
                    __w.Write("&#37;</b> of your asset limit.\r\n                                    </td>\r\n                                    <td>\r\n                                        <a style=\"float: left; margin-top: -5px;\" class=\"upgradeLicenseButton\" href=\"https://vendor.example/limitnear/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\" style=\"margin-left: 10px;\">Upgrade Your License</a>\r\n                                    ");
                    break;
                #endregion

                #region License exceeded
                // Exceeded and at-limit share the red left strip set on the outer div and differ
                // only in wording and link path: limitexceeded versus limitreached.
                case FeatureErrorType.ScanTreeExceeded:
                    __w.Write("\r\n                                    <strong>License Error</strong> | You've exceeded your asset limit of ");
                    __w.Write(HttpUtility.HtmlEncode(license.Assets));
                    __w.Write(" assets. To continue scanning, please <a href=\"https://vendor.example/limitexceeded/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b style=\"color: #ff0000;\">upgrade your license</b></a>.\r\n                                    ");
                    break;
                #endregion

                #region License at limit
                case FeatureErrorType.ScanTreeAtLimit:
                    __w.Write("\r\n                                    <strong>License Error</strong> | You've reached your asset limit of ");
                    __w.Write(HttpUtility.HtmlEncode(license.Assets));
                    __w.Write(" assets. To continue scanning, please <a href=\"https://vendor.example/limitreached/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b style=\"color: #ff0000;\">upgrade your license</b></a>.\r\n                                    ");
                    break;
                #endregion


                #region Office365
                // Each single-product case from here on writes a short 'Scanning is disabled' line
                // with an Enable link whose path names the product; AWS and Azure both use the
                // cloud-scanning path.
                case FeatureErrorType.Office365:
                    __w.Write("\r\n                                    Office365 Scanning is disabled. <a href=\"https://www.vendor.example/office-365-scanning/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                    break;
                #endregion
                #region AWS
                case FeatureErrorType.AWS:
                    __w.Write("\r\n                                    AWS Scanning is disabled. <a href=\"https://vendor.example/cloud-scanning/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                    break;
                // AwsCloudScanning uses the longer license-type wording but the same
                // cloud-scanning path as AWS.
                case FeatureErrorType.AwsCloudScanning:
                    __w.Write("\r\n                                    This feature is disabled for your license type. Learn how you can <a href=\"https://vendor.example/cloud-scanning/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>enable this feature</b>.</a>\r\n                                    ");
                    break;
                #endregion
                // Office365UaE and UemUaE use the license-type wording with the same link paths as
                // the Office365 and Uem cases.
                case FeatureErrorType.Office365UaE:
                    #region Office365UaE
                    __w.Write("\r\n                                        This feature is disabled for your license type. Learn how you can <a href=\"https://vendor.example/office-365-scanning/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>enable this feature</b>.</a>\r\n                                        ");
                    break;
                #endregion
                case FeatureErrorType.UemUaE:
                    #region AirwatchIntune
                    __w.Write("\r\n                                        This feature is disabled for your license type. Learn how you can <a href=\"https://vendor.example/intune-scanning/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>enable this feature</b>.</a>\r\n                                        ");
                    break;
                #endregion
                case FeatureErrorType.Azure:
                    #region Azure
                    __w.Write("\r\n                                    Azure Scanning is disabled. <a href=\"https://vendor.example/cloud-scanning/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                    break;
                #endregion
                case FeatureErrorType.Uem:
                    #region AirwatchIntune
                    __w.Write("\r\n\t                                Intune Scanning is disabled. <a href=\"https://vendor.example/intune-scanning/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n\t                                ");
                    break;
                #endregion
                case FeatureErrorType.WindowsPerformance:
                    #region WindowsPerformance
                    __w.Write("\r\n\t                                Windows Performance Scanning is disabled. <a href=\"https://www.vendor.example/performance-counter-scanning/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n\t                                ");
                    break;
                #endregion
                case FeatureErrorType.LinuxPerformance:
                    #region LinuxPerformance
                    __w.Write("\r\n                                    Linux Performance Scanning is disabled. <a href=\"https://www.vendor.example/Linux-Performance-Counters/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                    break;
                #endregion
                case FeatureErrorType.MsSQLClustersScanning:
                    #region MsSQLClustersScanning
                    __w.Write("\r\n                                    SQL Server Cluster Scanning is disabled. <a href=\"https://www.vendor.example/sql-server-cluster-scanning/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                    break;
                #endregion
                // BitLocker builds its link path from the feature's description, as the asset-page
                // message does, rather than from a fixed literal.
                case FeatureErrorType.BitLocker:
                    #region BitLocker
                    __w.Write("\r\n                                    This feature is disabled for your license type. Learn how you can <a href=\"https://vendor.example/");
                    __w.Write(HttpUtility.HtmlEncode(feature.GetDescription()));
                    __w.Write("/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>enable this feature</b>.</a>\r\n                                    ");
                    break;
                #endregion
                case FeatureErrorType.ChromeOs:
                    #region ChromeOs
                    __w.Write("\r\n                                    Chrome OS Scanning is disabled. <a href=\"https://www.vendor.example/Chromebook-Scanning/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                    break;
                #endregion
                case FeatureErrorType.MsClusterScanning:
                    #region MsClusterScanning
                    __w.Write("\r\n                                    Microsoft Cluster Scanning is disabled. <a href=\"https://www.vendor.example/Microsoft-Cluster-Scanning/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                    break;
                #endregion
                case FeatureErrorType.Airwatch:
                    #region Airwatch
                    __w.Write("\r\n                                    AirWatch Scanning is disabled. <a href=\"https://www.vendor.example/Vmware-Airwatch/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                    break;
                #endregion
                case FeatureErrorType.Sccm:
                    #region Sccm
                    __w.Write("\r\n                                    SCCM Scanning is disabled. <a href=\"https://www.vendor.example/Sccm-Integration/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                    break;
                #endregion
                case FeatureErrorType.AssetRadarDisabled:
                    #region AssetRadarDisabled
                    __w.Write("\r\n                                    Asset Radar is disabled. <a href=\"https://www.vendor.example/Asset-Radar/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                    break;
                #endregion
                case FeatureErrorType.AssetRecognition:
                    #region AssetRecognition
                    // The feature's display name comes from a shared constant and is HTML-encoded
                    // before the fixed suffix.
                    __w.Write(HttpUtility.HtmlEncode(LS.Utility.Constants.AssetRecognition));
                    __w.Write(" is disabled. <a href=\"https://www.vendor.example/credential-free-device-recognition/?data=");
                    __w.Write(HttpUtility.HtmlEncode(licenseJsonStringBase64));
                    __w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                    break;
                #endregion
                // These last two cases write no license payload: SsAutoupgrade links to a fixed
                // feedback page, and SsAutoupgradeWarning has no link at all.
                case FeatureErrorType.SsAutoupgrade:
                    #region SsAutoupgrade
                    __w.Write("\r\n                                    This feature is in a <b style=\"color: #000000;\">preview phase</b> and allows you to auto-update the scan server(s) in your installation. <br/> Feedback can be provided through the <a href=\"https://www.vendor.example/beta\" target=\"_blank\" style=\"color: #FF8A00;\">Insider Community</a>.\r\n                                    ");
                    break;
                #endregion
                case FeatureErrorType.SsAutoupgradeWarning:
                    #region SsAutoupgradeWarning
                    __w.Write("\r\n                                        Choose your auto-update maintenance hours carefully. Configure other scan server jobs like scanning and deployments to use other time frames, as these jobs will be interrupted by auto-updates.\r\n                                        ");
                    break;
                    #endregion
            }
        }
        // Closes the last open cell, the row and the table for every case and for the asset page;
        // for the near-limit warning, the cell closed here is the button cell opened in its
        // branch.
        __w.Write("\r\n                </td>\r\n            </tr>\r\n        </table>\r\n        ");
        // The Hide control sits outside the message table but inside the outer div, and is written
        // only for the near-limit warning that also received the licenseWarningBar id.
        if (feature == FeatureErrorType.ScanTreeNearLimit)
        {
            __w.Write("\r\n            <table id=\"closeLicenseWarning\">\r\n                <tr>\r\n                    <td>\r\n                        <img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/closesmall.png\" align=\"absbottom\" width=\"10\" height=\"10\"/>\r\n                    </td>\r\n                    <td>\r\n                        Hide\r\n                    </td>\r\n                </tr>\r\n            </table> \r\n        ");
        }
        // Closes the outer licenseWarning div opened at the start of this branch.
        __w.Write("\r\n    </div>\r\n\r\n");
        #endregion
    }

        }

    }
}
