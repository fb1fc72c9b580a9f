using System;
using System.Data;
using System.Web.UI.HtmlControls;

/// <summary>
/// Code-behind of ~/deployment/PackageShareActions.aspx: the forms that edit the default package
/// share (editshare) and the share of an IP location (editsharelocation, id).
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
        PackageShare = LS.CF.PackageShares.GetDefaultShare();
        string password = PackageShare["DefaultSharePassword"] == DBNull.Value ? "" : PackageShare["DefaultSharePassword"].ToString();
        if ((Request["action"] ?? "").ToLowerInvariant() == "editsharelocation")
        {
            CurrentIPLocation = LS.CF.PackageShares.GetIPLocation(Request["id"]);
            password = CurrentIPLocation == null || CurrentIPLocation["sharePassword"] == DBNull.Value ? "" : CurrentIPLocation["sharePassword"].ToString();
        }
        PasswordEmpty = password == "";
    }
}
