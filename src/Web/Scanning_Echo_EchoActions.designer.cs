/// <summary>
/// The server controls of the compiled page that its code-behind does not declare; the session, read-only, as the
/// other action pages have it (its actions check the session's CSRF token).
/// </summary>
public partial class Scanning_Echo_EchoActions : System.Web.SessionState.IReadOnlySessionState
{
    protected global::System.Web.UI.HtmlControls.HtmlForm frmselectgroupurls;
    protected global::System.Web.UI.HtmlControls.HtmlForm frmdeleteasset;
    protected global::System.Web.UI.HtmlControls.HtmlForm delgrpfrm2;
    protected global::System.Web.UI.HtmlControls.HtmlForm delgrpfrm;
    protected global::System.Web.UI.HtmlControls.HtmlForm Form2;
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
}
