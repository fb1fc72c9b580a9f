/*
 * Handles a two-step CSV asset import across postbacks. A postback carrying a file parses it and
 * keeps the rows in session. A later postback with an import form field turns each data row into a
 * field collection for the asset import service. Results are written into the page as HTML: a
 * count of imported assets and one red line per failed row. The session entry is cleared on plain
 * visits and after an import, so stored rows come from the current upload and are imported once.
 */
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
using System.Collections.Specialized;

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
            // Clearing the entry first means a rejected file leaves no rows from an earlier upload
            // to import.
            var result = General.ParseCSV(FileImportAssets.PostedFile.InputStream, 10001);

            // Only a non-empty parse result is stored; an empty one is reported with the
            // line-limit message.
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
        else if (Request.Form["import"] == null)
        {
            Session["IACSV"] = null;
        }

        // the import: the file's first line names the asset form's fields, each further line becomes an asset
        var lines = Session["IACSV"] as List<string[]>;
        if (IsPostBack && Request.Form["import"] != null && lines != null)
        {
            string failed = "";
            // Row 0 is the header, so data starts at index 1 and is reported as Line i + 1, its
            // line number in the file.
            for (int i = 1; i < lines.Count; i++)
            {
                var fields = new NameValueCollection();
                // Cells pair with header names by position and stop at the shorter array. Header
                // Name,IP with row PC1 gives Name=PC1 and no IP entry, and cells beyond the header
                // are dropped. A repeated header name keeps the later column's value.
                for (int j = 0; j < lines[0].Length && j < lines[i].Length; j++)
                {
                    fields[lines[0][j].Trim()] = lines[i][j].Trim();
                }
                var result = LS.WS.EditAsset.Import(fields);
                if (result.Error)
                {
                    // The error text is HTML-encoded before it goes into the page; when the
                    // service also returns a value, it is linked as an asset ID.
                    failed += "<br /><span style=\"color:red;\">Line " + (i + 1) + ": " + HttpUtility.HtmlEncode(result.Emsg)
                        + (result.ReturnValue == null ? "" : " <a href=\"" + General.PathPrefix() + "asset.aspx?AssetID=" + result.ReturnValue + "\">" + result.ReturnValue + "</a>") + "</span>";
                }
                else
                {
                    TotalAssets++;
                }
            }
            Session["IACSV"] = null;
            assetImportResults.InnerHtml = TotalAssets + " assets imported." + failed;
        }
    }
}
