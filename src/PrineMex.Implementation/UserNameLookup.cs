using System;
using System.Data;
using System.Management;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using Asset = PrineMex.BaseClasses.Asset;

/// <summary>
/// The user logged on to a scanned Windows computer: read over WMI, and recorded in
/// tblCPlogoninfo when the user's own logon started the scan.
/// </summary>
internal static class UserNameLookup
{
    /// <summary>
    /// Sets the asset's UserDomain and UserName from Win32_ComputerSystem.UserName ("DOMAIN\user");
    /// both stay as they were when nobody is logged on or the query fails.
    /// </summary>
    public static void GetComputerUsername(Asset asset, IDbConnection connection, IDB db)
    {
        try
        {
            using (var searcher = new ManagementObjectSearcher(asset.OmsWMI, new ObjectQuery("SELECT UserName FROM Win32_ComputerSystem")))
            {
                foreach (ManagementBaseObject computer in searcher.Get())
                {
                    string userName = computer["UserName"]?.ToString();
                    if (string.IsNullOrWhiteSpace(userName))
                    {
                        continue;
                    }

                    int slash = userName.IndexOf('\\');
                    asset.UserDomain = slash >= 0 ? userName.Substring(0, slash) : string.Empty;
                    asset.UserName = slash >= 0 ? userName.Substring(slash + 1) : userName;
                }
            }
        }
        catch (Exception ex)
        {
            Logging.DBG(asset, ex, "Error reading the logged on user");
        }
    }

    /// <summary>
    /// Records that the user logged on to the asset at the asset's logon time.
    /// </summary>
    public static void RecordUserLogon(Asset asset, string domain, string userName, IDbConnection connection, IDB db)
    {
        if (string.IsNullOrWhiteSpace(userName))
        {
            return;
        }

        try
        {
            db.ExecuteNonQuery(connection, "INSERT INTO tblCPlogoninfo (AssetID, Domain, Username, logontime) VALUES (@AssetID, @Domain, @Username, @logontime)",
                db.NewDBParameter("@AssetID", asset.AssetIdNumeric),
                db.NewDBParameter("@Domain", domain ?? string.Empty),
                db.NewDBParameter("@Username", userName),
                db.NewDBParameter("@logontime", asset.LoggedOn));
        }
        catch (Exception ex)
        {
            Logging.DBG(asset, ex, "Error saving the logon of " + domain + "\\" + userName);
        }
    }
}
