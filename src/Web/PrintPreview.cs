/*
 * Page code-behind that first runs the web console access check and then, only when the request's
 * "type" is "location", loads the name, description and last-seen value of the asset given by the
 * "AssetID" request value into assetdata. Session state is read-only for this page.
 */
#pragma warning disable 1591

public class PrintPreview : LS.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState {
    
    #line 16 "e:\publish\printpreview.aspx.cs"

    /// <summary>
    /// The access check runs before any query. For any other or missing "type", assetdata keeps its
    /// empty initial table.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        //Make sure this user is allowed to use the web console
        LS.User.Current().CheckUserWebsiteAccess();

        // asset type
        if (Request["type"] == "location")
        {
#line default
#line hidden
#line 23 "e:\publish\printpreview.aspx.cs"
            // AssetID goes in as a bound parameter, not spliced into the SQL text.
            this.assetdata = LS.DB.ExecuteDataset("SELECT tblAssets.AssetName, tblAssets.Description, LastSeen \r\n  " +
                    "                                          FROM tblAssets WHERE (tblAssets.AssetID = @assetI" +
                    "d)", new System.Data.IDbDataParameter[] {
                        LS.DB.NewDBParameter("@assetId", Request["AssetID"])});
            
#line default
#line hidden
#line 24 "e:\publish\printpreview.aspx.cs"
        }
    }
    
#line default
#line hidden
    
#line 27 "e:\publish\printpreview.aspx.cs"

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
#line default
#line hidden
    
#line 30 "e:\publish\printpreview.aspx.cs"

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
#line default
#line hidden
    
#line 10 "e:\publish\printpreview.aspx.cs"
    /// <summary>
    /// Starts as an empty table rather than null, so readers get zero rows when nothing is loaded.
    /// </summary>
    public System.Data.DataTable assetdata = new System.Data.DataTable();
    
#line default
#line hidden
    
#line 11 "e:\publish\printpreview.aspx.cs"
    /// <summary>
    /// Nothing here changes this value, so it stays "0;0".
    /// </summary>
    public string relationoffset = "0;0";
}
#pragma warning restore 1591
