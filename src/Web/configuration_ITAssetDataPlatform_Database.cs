/*
 * Gathers database facts for the page after the role check: the server name, overall size info,
 * the size of one table and the asset count. Each goes into a public field that the page markup
 * can read.
 */
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Models;
using System;
using System.Web.UI;

public partial class configuration_ITAssetDataPlatform_Database : Page
{
    public string DatabaseName = "";
    public DatabaseSizeInfo DbSizeInfo;
    public string AssetJournalSize;
    public int AssetCount;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Check if running as admin else redirect to error page
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.SettingsScanning);

        DatabaseInfoController dbInfoController = new DatabaseInfoController();

        DatabaseName = dbInfoController.GetDatabaseServerName();

        DbSizeInfo = dbInfoController.GetDatabaseSizeInfo();
        // Only this one table is measured, and its size comes back as a string.
        AssetJournalSize = dbInfoController.GetTableSizeInKb("tblAssetJournal");

        AssetCount = new AssetRepository().GetAssetCount();
    }
}
