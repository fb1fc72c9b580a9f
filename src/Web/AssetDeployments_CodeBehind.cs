/*
 * Base page for the deployments view. Page_Load calls CheckRoleRedirect for ViewAsset, then
 * AssetDeployments.Load fills the public Deployments table that the page's render loop walks.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using LS;
using LS.CF;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;

public class AssetDeployments_CodeBehind : LS.NoViewStatePage, IReadOnlySessionState
{
    public DataTable Deployments;
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewAsset);
        // This runs after the permission call. Deployments is passed by ref so that Load can
        // assign the table itself.
        AssetDeployments.Load(ref Deployments);
    }
}
