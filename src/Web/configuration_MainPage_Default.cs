using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using LS;

/// <summary>
/// Code-behind of the News Page (~/configuration/MainPage/), the menu's "News Page": the helpdesk news items
/// (htblnews: type, enabled, text) that the helpdesk start page shows its users (LS NewsController), in the table
/// tblnews whose changes NewsActions.aspx answers. A type is the icon images/p&lt;type&gt;.png beside the item; type
/// 5 has none.
/// </summary>
public class configuration_MainPage_Default : NoViewStatePage
{
    public DataTable News;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        News = DB.ExecuteDataset("SELECT newsid, type, enabled, text FROM htblnews ORDER BY newsid DESC");
    }

    /// <summary>The type's icon cell content, as the helpdesk start page shows it.</summary>
    public static string TypeIcon(object type)
    {
        string value = Convert.ToString(type, CultureInfo.InvariantCulture);
        return value == "5" || value == "" ? "" : "<img alt=\"\" src=\"" + General.PathPrefix() + "images/p" + HttpUtility.HtmlAttributeEncode(value) + ".png\" width=\"32\" height=\"32\"/>";
    }

    /// <summary>The type's choice (1 to 4 an icon, 5 none).</summary>
    public static string TypeSelect(object type)
    {
        string value = Convert.ToString(type, CultureInfo.InvariantCulture);
        return "<select title=\"type\" class=\"stylish\">" + string.Concat(Enumerable.Range(1, 5).Select(t => "<option value=\"" + t + "\"" + (value == t.ToString(CultureInfo.InvariantCulture) ? " selected=\"selected\"" : "")
            + ">" + (t == 5 ? "No icon" : "Icon " + t) + "</option>")) + "</select>";
    }
}
