/*
 * Page that first checks the viewer's role and then passes its tables and SQL Server list by
 * reference to one loader call. It then reads the cached license and builds a Base64 query string
 * from the master page's license. The fields are public so the markup can read them once Page_Load
 * has filled them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Text;

public partial class softcomp : LS.NoViewStatePage
{

	/// <summary>
	/// Casts the base master to the asset master type so its license can be read; the cast throws
	/// if the page uses another master.
	/// </summary>
	public new ASP.asset_master Master { get { return (ASP.asset_master)base.Master; } }
	public DataTable DsSoftware = new DataTable();
	public DataTable DsSerials = new DataTable();
	public DataTable DsAntivirus = new DataTable();
	public DataTable DsAntivirusSoftware = new DataTable();
    public DataTable DsFeatures = new DataTable();
    public List<LS.Models.SQL_Server.SqlServer> SqlServers;
    public LS.License License;
    public string FeatureGatingQuerystring;

	protected void Page_Load(object sender, System.EventArgs e)
	{
        // The role check runs first, ahead of the data load.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Detail_Viewer);

		// With ref arguments the loader may replace the tables made by the field initializers;
		// SqlServers starts null and gets its value only here.
		LS.WS.Softcomp.Load(ref DsSoftware, ref DsSerials, ref DsAntivirus, ref DsAntivirusSoftware, ref DsFeatures, ref SqlServers);


        License = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.license);
        // Values come from Master.license, not the License field set just above, and are joined as
        // pid=A&email=B&licensetype=C before UTF-8 encoding.
        byte[] bFeatureGatingQuerystring = System.Text.Encoding.UTF8.GetBytes("pid=" + Master.license.OrderReference + "&email=" + Master.license.Orderedby + "&licensetype=" + Master.license.Edition);
        // The Base64 text can contain '+', '/' and '=' characters.
        FeatureGatingQuerystring = Convert.ToBase64String(bFeatureGatingQuerystring);
        

}
}
