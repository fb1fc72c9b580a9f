public partial class uptime : LS.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{
	protected void Page_Load(object sender, System.EventArgs e)
	{
		// Both checks run before the query, so the Lastseen value is read only after the access
		// and role checks.
		LS.User.Current().CheckUserWebsiteAccess();
		LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Assets);
		// Replaces the empty DsAsset with the asset's Lastseen value, selected by the AssetID
		// request value.
		DsAsset = LS.DB.ExecuteDataset("SELECT Lastseen FROM tblAssets WHERE AssetID = @p1", true, LS.DB.NewDBParameter("@p1", Request["AssetID"]));
	}

	/// <summary>
	/// Public scale defaults; nothing here changes them.
	/// </summary>
	public int minutesPerPixel = 2;

	public int minutesPerPixelMonth = 2;

	public int heightCalendarrows = 23;

	public int heightCalendarrowsMonth = 23;

	public System.Data.DataTable DsAsset = new System.Data.DataTable();
}
