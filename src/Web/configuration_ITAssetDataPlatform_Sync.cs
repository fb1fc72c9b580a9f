/*
 * Loads the cloud configuration for the sync status page after the role check. It picks a status
 * color and exposes whether a refresh button is shown and whether it is disabled.
 */
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.Cloud;
using LS.Utility;
using System;
using System.Web.UI;

public partial class configuration_ITAssetDataPlatform_Sync : Page
{
    public LS.Models.Cloud.CloudConfiguration CloudConfig;
    /// <summary>
    /// This default color stays when no configuration exists.
    /// </summary>
    public string Color = "#81CA1C";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Check if running as admin else redirect to error page
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.SettingsScanning);

        CloudConfig = new CloudConfigurationController(new CloudConfigurationRepository()).GetConfiguration();
        if (CloudConfig != null)
        {
            Color = CloudConfig.GetSyncColor();
        }
    }

    public bool DisableRefreshButton
    {
        get
        {
            // Disabled while a license token refresh is loading or once the configuration is
            // marked deleted; false when there is no configuration.
            return CloudConfig != null && ((CloudConfig.IsDeleted != null && CloudConfig.IsDeleted.Value) || CloudConfig.RefreshLicenseTokenStatus == RefreshTokenStatus.Loading);
        }
    }

    public bool ShowRefreshButton
    {
        get
        {
            // Shown only for a configuration in Error_Token status.
            return CloudConfig != null && CloudConfig.Status == CloudConfigurationStatus.Error_Token;
        }
    }
}
