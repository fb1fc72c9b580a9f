// Designer half of configuration_HelpdeskSetup_HelpdeskSetupActions: the server controls of its markup, which the compiled page builds
// (markup and designer file are not in the tree).
public partial class configuration_HelpdeskSetup_HelpdeskSetupActions {
    
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm Form3;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm addshownrelationfrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm addslafrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm delctypefrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm frmaddexclusion;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm frmaddscheduletype;
}
