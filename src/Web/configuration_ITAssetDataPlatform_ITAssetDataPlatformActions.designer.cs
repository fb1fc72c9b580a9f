/// <summary>
/// The server controls of the compiled page that its code-behind does not declare. The page
/// reads the session's user (the asset count the master stores there for the link dialog).
/// </summary>
public partial class configuration_ITAssetDataPlatform_ITAssetDataPlatformActions : System.Web.SessionState.IRequiresSessionState
{
    protected global::System.Web.UI.HtmlControls.HtmlInputText login;
    protected global::System.Web.UI.HtmlControls.HtmlInputPassword password;
    protected global::System.Web.UI.HtmlControls.HtmlInputText displayName;
    protected global::System.Web.UI.HtmlControls.HtmlInputText description;
    protected global::System.Web.UI.HtmlControls.HtmlForm addCloudConfigurationForm;
    protected global::System.Web.UI.HtmlControls.HtmlForm confirmunlinkinstallationForm;
    protected global::System.Web.UI.HtmlControls.HtmlForm CheckPrerequisitesForm;
}
