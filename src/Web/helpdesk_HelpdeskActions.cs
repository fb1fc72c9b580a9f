using System;
using System.Web.UI;
using LS;

public partial class helpdesk_HelpdeskActions
{
    /// <summary>
    /// The text the note and description editors show: for "editnote" the note "id", for
    /// "editdescription" the description (the note of type 3) of ticket "id".
    /// </summary>
    protected string strdata = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack)
        {
            return;
        }
        if (Request["action"] == "editnote")
        {
            strdata = Convert.ToString(DB.ExecuteScalar("SELECT note FROM htblnotes WHERE noteid = @p1", DB.NewDBParameter("@p1", Request["id"])));
        }
        else if (Request["action"] == "editdescription")
        {
            strdata = Convert.ToString(DB.ExecuteScalar("SELECT note FROM htblnotes WHERE ticketid = @p1 AND notetype = 3", DB.NewDBParameter("@p1", Request["id"])));
        }
    }

    /// <summary>
    /// The body of the add asset form (BuildControladdassetfrm); the compiled page writes it.
    /// </summary>
    protected virtual void Renderaddassetfrm(HtmlTextWriter writer, Control parameterContainer)
    {
    }
}
