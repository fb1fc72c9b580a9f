/*
 * Edits and stores the settings of a helpdesk report widget, which are a chosen report, a height
 * and a limit. Page_Load rebuilds a hashtable from the serialized State and takes the saved report
 * id from it. On the first request only, it fills the report list from HD_Queries and preselects
 * that id, then restores the height and limit boxes. save_Click writes the same three keys back
 * into State and StateXML before calling SaveWidgetSettings.
 */
using System;
using Newtonsoft.Json;
using LS;

public partial class Widgets_HelpdeskReport : LS.BaseControl
{



    /// <summary>
    /// Stays 0 when there is no "report" key or its value is not an integer, because TryParse sets
    /// its out value to 0 when parsing fails.
    /// </summary>
    public int InstId;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
           
            save.Text = Tr.Do("Save Settings");
            LS.Hashtable ht = LSSerializer.DeserializeHashtable(State);

            if (ht.ContainsKey("report")) int.TryParse(Convert.ToString(ht["report"]), out InstId);

            // Filling the controls only when the page is not a postback keeps the user's edits in
            // place when the page posts back.
            if (!IsPostBack)
            {
                
                title = LS.Tr.Do("Helpdesk report", LS.Tr.TranslationEncoding.text);
                LS.Connection conn = new Connection();
                conn.SetQuery("SELECT R.Id,R.ReportName  from dbo.HD_Queries R where hd = 1 order by R.ReportName ");
                LS.Recordset rs = conn.Execute();
                //order list
                LS.Widgets.SortList(ref rs, "ReportName");
                report.DataSource = rs;
                report.DataTextField = "ReportName";
                report.DataValueField = "Id";
                report.DataBind();
               
                // Marks a report as selected only if the list holds one with that id. Otherwise
                // the list keeps its default selection.
                if (report.Items.FindByValue(InstId.ToString()) != null) report.Items.FindByValue(InstId.ToString()).Selected = true;

                if (ht.ContainsKey("height")) txtheight.Text = (string)ht["height"];
                if (ht.ContainsKey("limit")) txtTop.Text = (string)ht["limit"];

                
            }
        }
        catch (Exception ex)
        {
            // Any failure in loading is kept as a message in error instead of being thrown
            // further.
            error = ex.Message;
        }
    }

    protected void save_Click(object sender, EventArgs e)
    {
        var ht = new LSSerializer();
        // Uses the same key names that Page_Load reads, so saved values come back on the next
        // load.
        ht.Add("report", report.SelectedValue);
        ht.Add("height", txtheight.Text);
        ht.Add("limit", txtTop.Text);
        State = ht.SerializeHashtable();
        StateXML = State;
        this.SaveWidgetSettings();
    }
   
   
}
