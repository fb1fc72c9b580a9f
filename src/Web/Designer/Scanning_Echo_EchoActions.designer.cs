/// <summary>
/// The server controls of the compiled page that its code-behind does not declare.
/// </summary>
public partial class Scanning_Echo_EchoActions
{
    protected global::System.Web.UI.HtmlControls.HtmlForm frmselectgroupurls;
    protected global::System.Web.UI.HtmlControls.HtmlForm frmdeleteasset;
    protected global::System.Web.UI.HtmlControls.HtmlForm delgrpfrm2;
    protected global::System.Web.UI.HtmlControls.HtmlForm delgrpfrm;
    protected global::System.Web.UI.HtmlControls.HtmlForm Form2;
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
}
