/// <summary>
/// Code-behind of ~/CustomAssetPage.aspx: the asset tab that frames the asset's custom page
/// (CustomAssetPage/?AssetID=...); the asset master loads the asset and checks access.
/// </summary>
public class CustomAssetPage : LS.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState
{
}
