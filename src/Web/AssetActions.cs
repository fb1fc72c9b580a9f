/*
 * Serves the asset actions page. Page_Load turns off caching and raises the script timeout, then
 * hands the upload and document-name controls to LS.WS.AssetActions.Load, which can write back the
 * comment and custom field values that the markup reads.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using LS;

public partial class AssetActions : NoViewStatePage {
    #region Controls

    protected HtmlForm frmAddComment;
    protected FileUpload fileup;
    protected TextBox txtdocname;
    protected Button btnOK;
    protected HtmlForm adddocfrm;
    protected HtmlForm addtogroupfrm;
    protected HtmlForm Form1;
    protected HtmlForm getqrcodes;
    protected HtmlForm Form2;
    protected HtmlForm getqrcodessingle;
    protected HtmlForm frmAssetfieldschange;
    protected HtmlInputHidden addingassets;
    protected HtmlForm Form3;
    protected HtmlForm selectuserfrm;
    protected HtmlForm frmAddRelation;
    protected FileUpload FileText;
    protected Button btnOKimg;
    protected HtmlForm frmUploadImg;
    protected HtmlForm frmaddtolocation;
    protected HtmlForm masseditinfoform;

    #endregion
    #region Properties

    /// <summary>
    /// Both fields are public and passed by ref, so Load can replace them before the page renders.
    /// </summary>
    public string comment;
    public DataTable CustomFieldValues = new DataTable();

    #endregion
    #region Protected methods

    protected void Page_Load(object sender, EventArgs e) {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        Server.ScriptTimeout = 600;

        LS.WS.AssetActions.Load(
            sender,
            e,
            fileup,
            txtdocname,
            ref comment,
            ref CustomFieldValues);
    }
    #endregion
}
