/// <summary>
/// The server controls of the compiled page that its code-behind does not declare.
/// </summary>
public partial class configuration_ITAssetDataPlatform_ITAssetDataPlatformActions
{
    protected global::System.Web.UI.HtmlControls.HtmlInputText login;
    protected global::System.Web.UI.HtmlControls.HtmlInputPassword password;
    protected global::System.Web.UI.HtmlControls.HtmlInputText displayName;
    protected global::System.Web.UI.HtmlControls.HtmlInputText description;
    protected global::System.Web.UI.HtmlControls.HtmlForm addCloudConfigurationForm;
    protected global::System.Web.UI.HtmlControls.HtmlForm confirmunlinkinstallationForm;
    protected global::System.Web.UI.HtmlControls.HtmlForm CheckPrerequisitesForm;
}
