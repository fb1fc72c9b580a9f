/*
 * Checks website access, then has WS.FirstRunScan.Load set the in-progress, queue-position and
 * server-down fields.
 */
using System;
using System.Web;
using System.Web.UI;

using LS;

public partial class scanstatus : NoViewStatePage
{
    public bool Inprogress;
    public int Placeinqueue;
    public bool Serverdown;

    protected void Page_Load(object sender, EventArgs e)
    {
        General.CheckWebsiteAccess();

        WS.FirstRunScan.Load(sender, e, out Inprogress, out Placeinqueue, out Serverdown);
    }
}
