/*
 * Dashboard page whose Page_Load hands all setup to LS.WS.Dashboard.Init. Init receives the tab,
 * template, global and widget fields by ref, so it can overwrite them, and it also receives the
 * template list, the data list and the widget container to fill. Markup reads the public fields
 * after load.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS;
using LS.Models;
using System.Web.SessionState;

public class ViewPage : LS.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.Profile.DefaultProfile Profile => (System.Web.Profile.DefaultProfile) Context.Profile;

    protected new ASP.global_asax ApplicationInstance => (ASP.global_asax) Context.ApplicationInstance;

    /// <summary>
    /// Default template 1 applies unless Init assigns another value through its ref parameter.
    /// </summary>
    public int TemplateID = 1;
    protected HtmlGenericControl Div1;
    public string Loadertext;
    public int NumberOfWidgets;
    protected HtmlGenericControl body;

    protected RadioButtonList template;
    protected DataList listDiv;
    protected HtmlGenericControl pageHeader;
    protected HtmlGenericControl mainWidgets;
    public int tabID;
    public bool isGlobal;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        LS.WS.Dashboard.Init(false, ref tabID, ref TemplateID, ref isGlobal, ref NumberOfWidgets, ref Loadertext, template, listDiv, mainWidgets);
    }

    /// <summary>
    /// Hides the base Master with a typed version, so code can reach main_master members without
    /// casting.
    /// </summary>
    public new ASP.main_master Master => (ASP.main_master) base.Master;
}
