/*
 * Handles scanning queue requests: it sends an empty response when there is no current user,
 * checks the scanning-config role, runs ScanningQueueActions.Load, then clears a queue for action
 * clearQueue.
 */
using System;
using LS;
using System.Web;
using LS.CF;

public partial class Scanning_ScanningQueue_ScanningQueueActions : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (LS.User.Current() == null)
        {
            Response.Clear();
            Response.End();
            return;
        }
		
        LS.User.Current().CheckRoleRedirect(Enums.Permission.ScanningConfig);

        ScanningQueueActions.Load(sender, e);

        if (Request["action"] != null && Request["action"].Equals("clearQueue"))
        {
            string serverName = Request["serverName"];
            // Int32.Parse throws if type is missing or not a number.
            int type = Int32.Parse(Request["type"]);
            string target = "";
            ScanningQueueActions.ClearQueue(serverName, type, target);
        }
    }
}
