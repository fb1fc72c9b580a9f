using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Controllers;
using System.Collections.Generic;

public class AssetsImport : LS.NoViewStatePage
{
    protected TextBox TextbrowseOverlap;
    protected HtmlInputFile FileImportAssets;
    protected HtmlGenericControl assetImportResults;
    public DataTable Dsname, Dsspace, Dssql;
    public Dictionary<string, long> Size;
    public int TotalAssets;
    public bool DefaultPassword, ShrinkLog;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Enums.Permission.AddEditAssets);

        // to do a hard refresh after upgrade so everything from js and css are refreshed
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        if (IsPostBack && FileImportAssets.PostedFile.ContentLength > 0)
        {
            FileImportAssets.Disabled = true;
            // put csv-file in session object for asset import
            Session["IACSV"] = null;
            var result = General.ParseCSV(FileImportAssets.PostedFile.InputStream, 10001);

            if (result.Count > 0)
            {
                Session["IACSV"] = result;

                TextbrowseOverlap.Text = FileImportAssets.PostedFile.FileName;
                assetImportResults.InnerHtml = "";
            }
            else
            {
                assetImportResults.InnerHtml = "<span style=\"color:red;\">Too many lines in the imported file, maximum is 10000.</span>";
            }
            FileImportAssets.Disabled = false;
        }
        else
        {
            Session["IACSV"] = null;
        }
    }
}
