using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RalvorixSecurity;
using System.Data;
using System.Drawing;
using System.Drawing.Text;

public partial class configuration_HelpdeskLook_Default : System.Web.UI.Page
{
    protected LSSecurity LSS = new LSSecurity(false);
    public DataTable look = new DataTable();
    public FontFamily[] fontFamilies;
    protected void Page_Load(object sender, EventArgs e)
    {
        // When the check fails, the method returns before loading anything, so look stays an empty
        // table and fontFamilies stays null.
        if (!LSS.CheckPermission("web_options")) return;

        DataAccess conn = new DataAccess();
        // Convert.ToInt32 turns the look id into an integer before it is joined into the query
        // text.
        look = conn.GetData("SELECT * FROM look WHERE look.lookid=" + Convert.ToInt32(LS.User.LookId) + ";");
        // Lists the font families installed on the machine running the page.
        fontFamilies = new InstalledFontCollection().Families;
    }
}
