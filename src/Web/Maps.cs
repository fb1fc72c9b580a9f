/*
 * Shows the map page for users who pass the role check. For Internet Explorer clients whose user
 * agent contains "Trident/4.0", it switches the master page's compatibility meta tag. When an
 * AssetID is given and "new" is not "1", it loads the asset's name, description and type icon into
 * assetdata. Otherwise assetdata stays the empty table from its initializer.
 */
using System;
using System.Data;
using LS;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;

public class Maps : LS.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{
	protected void Page_Load(object sender, EventArgs e)
	{
			
		LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.None);

		// Any failure here is swallowed, such as a master without "master_Head" or the meta
		// control. The page then keeps the master's default compatibility setting.
		try
		{
			if (Request.Browser.Browser == "InternetExplorer" || Request.Browser.Browser == "IE")
			{
				if (Request.UserAgent.Contains("Trident/4.0"))
				{
					HtmlHead head = ((HtmlHead)this.Master.FindControl("master_Head"));
					HtmlMeta compatibilityMeta = ((HtmlMeta)head.FindControl("master_xuaCompatibleMeta"));
					compatibilityMeta.Content = "IE=EmulateIE7,chrome=1";
				}
			}
		}
		catch
		{
		}

		// Request lookups ignore case, so "AssetID" here and "assetid" in the query refer to the
		// same value.
		if (Request["AssetID"] != null && Request["AssetID"] != "" && Request["new"] != "1")
		{
			assetdata = DB.ExecuteDataset("SELECT tblAssets.AssetName, tblAssets.Description, tsysAssetTypes.AssetTypeIcon48 FROM tblAssets INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType WHERE (tblAssets.AssetID = @id)", true, DB.NewDBParameter("@id", Request["assetid"]));
		}
	}
	protected System.Web.Profile.DefaultProfile Profile
	{
		get
		{
			return (System.Web.Profile.DefaultProfile)this.Context.Profile;
		}
	}
	
	protected new ASP.global_asax ApplicationInstance
	{
		get
		{
			return (ASP.global_asax)this.Context.ApplicationInstance;
		}
	}
	/// <summary>
	/// Starts empty, so markup can read Rows.Count when no asset is loaded.
	/// </summary>
	public DataTable assetdata = new DataTable();
	public string description = "";

}
