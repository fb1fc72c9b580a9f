/// <summary>
/// The server controls of the compiled page that its code-behind does not declare.
/// </summary>
public partial class Scanning_Scanning
{
    protected global::System.Web.UI.WebControls.ContentPlaceHolder HeadContent;
    protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;
}
