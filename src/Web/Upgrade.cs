/*
 * Checks website access, then, when a request carries action=lastupdatecheck, records the
 * update-check time and clears version notifications; any other action does nothing here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using System.Data.SqlClient;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using LS.Enums;
using System.Data.Common;

public partial class Upgrade : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Called before the action is read, so any redirect or exception it raises stops the
        // update below.
        General.CheckWebsiteAccess();

        if (Request["action"] == "lastupdatecheck")
        {
            // getdate() takes the timestamp from the database server's clock, not the web
            // server's.
            DB.ExecuteNonQuery("update tsysconfig set LastUpdateCheck = getdate()");
            LS.Controllers.UpdateController.Update(UpdateItem.ClearVersionNotifications);
        }
    }
}
