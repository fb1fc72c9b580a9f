using System;
using System.Data;
using System.Web.UI.HtmlControls;
using LS;

/// <summary>
/// Code-behind of ~/deployment/PackageShareActions.aspx: the forms that edit the default package
/// share (editshare) and the share of an IP location (editsharelocation, locationId), and what
/// they post. A password left at the form's "*****" keeps the stored one; a new one is stored as
/// entered, without the key hash of the scanning servers' encryption, which only they hold.
/// </summary>
public class deployment_PackageShareActions : LS.NoViewStatePage
{
    protected HtmlForm packagesharefrm;
    protected HtmlForm editPackageShare;

    /// <summary>
    /// The default share of tsysconfig (DefaultPackageShare, DefaultShareUsername, ...).
    /// </summary>
    public DataRow PackageShare;

    /// <summary>
    /// The IP location being edited (packageShare, shareUsername), or null.
    /// </summary>
    public DataRow CurrentIPLocation;

    /// <summary>
    /// Whether no password is stored for the share being edited.
    /// </summary>
    public bool PasswordEmpty;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ModPackagesDeploy);
        string action = (Request["action"] ?? "").ToLowerInvariant();
        if (Request.HttpMethod == "POST" && (action == "editshare" || action == "editsharelocation"))
        {
            bool location = action == "editsharelocation";
            string share = Request.Form[location ? "sharePackage" : "share"];
            string user = Request.Form[location ? "shareUsername" : "name"];
            string newPassword = Request.Form[location ? "sharePassword" : "password"];
            object keep = newPassword == "*****" ? (object)1 : 0;
            DB.ExecuteNonQuery(location
                ? @"UPDATE IPLocations SET PackageShare = @share, ShareUsername = @user, SharePassword = CASE WHEN @keep = 1 THEN SharePassword ELSE @password END,
    ShareKeyHash = CASE WHEN @keep = 1 THEN ShareKeyHash END WHERE Id = @id"
                : @"UPDATE tsysconfig SET default_package_share = @share, default_share_username = @user,
    default_share_password = CASE WHEN @keep = 1 THEN default_share_password ELSE @password END, default_share_key_hash = CASE WHEN @keep = 1 THEN default_share_key_hash END",
                DB.NewDBParameter("@share", share), DB.NewDBParameter("@user", user), DB.NewDBParameter("@keep", keep),
                DB.NewDBParameter("@password", newPassword), DB.NewDBParameter("@id", Request["locationId"]));
            object hash = location ? DB.ExecuteScalar("SELECT ShareKeyHash FROM IPLocations WHERE Id = @id", DB.NewDBParameter("@id", Request["locationId"]))
                : LS.CF.PackageShares.GetDefaultShare()["DefaultShareKeyHash"];
            string hashValid = Convert.ToString(hash) == ((LS.CredentialEncryption)Application["CredentialEncryption"]).credentialEncryptionHash.ToString() ? "1" : "0";
            var result = new LS.WS.Exclude.JsReturnObject();
            result.AddedRows.Add(location ? new[] { share, user, hashValid, Request["locationId"] } : new[] { share, user, hashValid });
            Response.Write(result.GetJson());
            Response.End();
            return;
        }
        PackageShare = LS.CF.PackageShares.GetDefaultShare();
        string password = PackageShare["DefaultSharePassword"] == DBNull.Value ? "" : PackageShare["DefaultSharePassword"].ToString();
        if (action == "editsharelocation")
        {
            CurrentIPLocation = LS.CF.PackageShares.GetIPLocation(Request["locationId"]);
            password = CurrentIPLocation == null || CurrentIPLocation["sharePassword"] == DBNull.Value ? "" : CurrentIPLocation["sharePassword"].ToString();
        }
        PasswordEmpty = password == "";
    }
}
