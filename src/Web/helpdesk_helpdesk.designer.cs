using System.Web.UI;
using System.Web.UI.WebControls;


public partial class helpdesk_helpdesk {
    
    protected global::System.Web.UI.WebControls.ContentPlaceHolder helpdeskhead;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl hdmenubar;
    
    protected global::System.Web.UI.WebControls.ContentPlaceHolder helpdeskcontent;
}
