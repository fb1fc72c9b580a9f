/*
 * Loads SQL Server license compliance rows, license types and servers missing a license into
 * public tables on the page's first request, after a rights check.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ralvorix;

public partial class licensecalsSQL : PageBase
{
    #region Controls

    #endregion

    #region Variables
    public DataTable dscomputers;
    public DataTable licenseTypes;
    public DataTable missingLicenses;

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        //if no rights redirect to start page
        if (!Settings.licensesecurity)
        {
            // The rights check runs only when the licensesecurity setting is false.
            LS.General.AdminRights(Controls, Settings.LSuser.userid);
        }
        // On postbacks, nothing fills these tables, so all three fields stay null.
        if (!this.IsPostBack)
        {
            dscomputers = LS.Software.GetSQLServerLicenseCompliance(false);
            licenseTypes = LS.Software.GetLicenseTypes(3, false);

            missingLicenses = LS.Software.GetSQLServersMissingLicense();
        }
    }

    #region Public Methods

    #endregion

    #region Custom Methods
    #endregion
}
