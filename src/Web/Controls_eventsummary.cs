/*
 * Code-behind for the event-summary widget's settings form. Page_Load first redirects users
 * without ReadAccess, then passes the form, every public field and the three input controls by
 * reference to LS.Widgets.EventSummary.Load, which may read or replace each one. Only after Load
 * returns is the save button's label translated. The public fields hold whatever Load leaves in
 * them for the rest of the request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Caching;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Models;
using LS.Enums;

public class Controls_eventsummary : LS.BaseControl, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState {

    public int dayss;

    public string domain;

    public System.Data.DataTable result;

    public int thedomainrole;

    public string displaydomainrole = "";

    protected System.Web.UI.WebControls.TextBox txtdomain;

    protected System.Web.UI.WebControls.DropDownList domainrole;

    protected System.Web.UI.WebControls.TextBox days;

    protected System.Web.UI.WebControls.Button save;

    protected System.Web.UI.HtmlControls.HtmlForm WidgetForm;

    protected void Page_Load(object sender, System.EventArgs e) {
        // Runs before Load, so a user without ReadAccess is redirected before any widget data is
        // loaded.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ReadAccess);
        // Every argument is passed by ref, so Load can replace the fields and controls themselves,
        // not only change their contents.
        LS.Widgets.EventSummary.Load(sender, e, ref this.WidgetForm, ref this.dayss, ref this.displaydomainrole, ref this.domain, ref this.result, ref this.thedomainrole, ref this.txtdomain, ref this.days, ref this.domainrole);
        save.Text = LS.Tr.Do("Save Settings", LS.Tr.TranslationEncoding.None);
    }
    
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            // A direct cast, so it throws InvalidCastException if the context's profile is not a
            // DefaultProfile.
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}
