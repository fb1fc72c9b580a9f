/*
 * A report-list widget that checks ViewInventory, lets a shared loader fill its fields, then gives
 * the save button a translated caption.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS;
using LS.Enums;

public class Widgets_AllReports : BaseControl
{
    protected Button save;
    protected HtmlForm WidgetForm;

    public DataTable reports = new DataTable();
    public int height = 150;
    public bool empty = true;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.ViewInventory);
        // The fields go by reference, so the loader can replace the form, height, table and empty
        // flag that the page reads.
        LS.Widgets.AllReports.Load(sender, e, ref WidgetForm, ref height, ref reports, ref empty);
        save.Text = Tr.Do("Save Settings");
    }

}
