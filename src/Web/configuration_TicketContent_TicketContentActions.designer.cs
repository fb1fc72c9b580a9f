// Designer half of configuration_TicketContent_TicketContentActions: the server controls of its markup, which the compiled page builds
// (markup and designer file are not in the tree).
public partial class configuration_TicketContent_TicketContentActions {
    
    protected global::System.Web.UI.HtmlControls.HtmlForm frmchangetypes;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm addtickettype;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm Form2;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm Form3;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm typefieldform;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm frmchangetemplatetext;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm addtemplatefrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm addvaluefrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm deltickettypefrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm addtemplatecategoryfrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm addsourcefrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm delsourcefrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm delticketstatefrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm delpriorityfrm;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm delteamfrm;
}
