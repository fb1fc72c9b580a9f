/*
 * Serves as the code-behind for an agent tracker widget and hands almost all of its work to
 * LS.Widgets.AgentTracker.Load. Page_Load first runs the current user's agent check and labels the
 * save button. It then passes every form control and every public result field by ref to that one
 * Load call, which fills the chart, table, date and summary fields. The checkbox captions are set
 * only after Load returns. The public fields hold only what that call leaves in them.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using LS;

/// <summary>
/// Implementing IReadOnlySessionState tells ASP.NET that the page can read session state but does
/// not need write access to it.
/// </summary>
public class Widgets_AgentTracker : BaseControl, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{
    // generic

    public System.Collections.Generic.List<DataTable> data;
    /// <summary>
    /// Starts empty and is passed by ref to Load, so any message in it after Page_Load comes from
    /// that call.
    /// </summary>
    public string error = "";
    public string chartoptions = "";
    /// <summary>
    /// Holds a list of string lists that Load fills, one inner list for each group of chart values.
    /// </summary>
    public System.Collections.Generic.List<System.Collections.Generic.List<string>> chartdata;
    public System.Collections.Generic.List<string> legend;
    public System.Collections.Generic.List<string> ticks;
    public System.Collections.Generic.List<DataTable> agentdata;
    public System.Collections.Generic.List<DataTable> subscriptions; 
    // timing chart specifics
    public System.Collections.Generic.List<int> avgwork;
    public System.Collections.Generic.List<string> agentslist;
    //least-most worked on specifics
    public System.Collections.Generic.List<DataTable> tabledata;
    public System.Collections.Generic.List<Tuple<string, string>> mostworkedon;
    public System.Collections.Generic.List<Tuple<string, string>> leastworkedon;
    //respons and resolution time specifics
    public System.Collections.Generic.List<Tuple<string, string>> bestresponse;
    public System.Collections.Generic.List<Tuple<string, string>> worstresponse;
    public System.Collections.Generic.List<int> avgresponse;
    public System.Collections.Generic.List<int> avgresolution;
    public System.Collections.Generic.List<int> slapercentage;
    // ----

    public string date1 = "";
    public string date2 = "";

    public string datestart = "";
    public string dateend = "";

    /// <summary>
    /// Gets its value only from the Load call, since nothing else in this class assigns it.
    /// </summary>
    public bool today;
    #region controls

    protected DropDownList selectteams;
    protected DropDownList selectagent;
    protected DropDownList selectagent2;
    protected DropDownList selectreport;   
    protected TextBox txtrange1;
    protected TextBox txtrange2;
    protected System.Web.UI.HtmlControls.HtmlInputRadioButton rangeTypeAT1;
    protected System.Web.UI.HtmlControls.HtmlSelect rangeselect;
    protected System.Web.UI.HtmlControls.HtmlInputRadioButton rangeTypeAT2;
  
	protected RadioButtonList charttype;
    protected CheckBox chkdatatable;
    protected CheckBox chkShowlegend;
    protected DropDownList drplegendposition;
    protected CheckBox chkagentdata;   
    protected Button save;

    protected System.Web.UI.HtmlControls.HtmlForm WidgetForm;

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before any control is touched, so the user check comes ahead of the settings and
        // report work below.
        User.Current().CheckAgentRedirect();
        save.Text = Tr.Do("Save Settings");       
       
        // Passing controls and fields by ref lets Load replace the references as well as fill
        // them. The order of the arguments must match that method's signature exactly.
        LS.Widgets.AgentTracker.Load(ref WidgetForm, ref selectteams, ref selectagent, ref selectagent2, ref selectreport,  ref charttype, ref chkdatatable, ref chkShowlegend,ref drplegendposition, ref error,ref data, ref chartoptions, ref chartdata, ref legend, ref ticks,ref datestart, ref dateend, 
        ref txtrange1, ref txtrange2, ref chkagentdata, ref agentdata, ref today, ref subscriptions, ref avgwork, ref agentslist, ref tabledata, ref mostworkedon, ref leastworkedon,ref avgresponse, ref rangeselect, ref rangeTypeAT1, ref rangeTypeAT2, ref bestresponse, ref worstresponse,ref avgresolution, ref slapercentage, ref date1, ref date2);
        //translations
        chkdatatable.Text = Tr.Do("Show data table", Tr.TranslationEncoding.html);
        chkShowlegend.Text = Tr.Do("Show legend", Tr.TranslationEncoding.html);
        chkagentdata.Text = Tr.Do("Show agent data", Tr.TranslationEncoding.html);
 
    }
    #region HTTPApplication.AspCompatApplication properties
    /// <summary>
    /// Hides the base Profile member with new and exposes Context.Profile cast to DefaultProfile.
    /// The cast throws if the profile is some other type.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }

    /// <summary>
    /// Gives typed access to the running application object by casting Context.ApplicationInstance
    /// to the generated global_asax class.
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get { return ((ASP.global_asax)(this.Context.ApplicationInstance)); }
    }

    #endregion

   
    
}
