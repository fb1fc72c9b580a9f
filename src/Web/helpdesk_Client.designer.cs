// Designer half of helpdesk_Client (helpdesk/Client.master): the server controls of its markup, which the compiled
// master ASP.helpdesk_client_master builds (markup and designer file are not in the tree).
public partial class helpdesk_Client {
    
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    
    protected global::System.Web.UI.WebControls.ContentPlaceHolder HeadContent;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Body1;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm serverform;
    
    protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;
}
