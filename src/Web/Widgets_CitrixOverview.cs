/*
 * Guards access to the Citrix overview widget and then loads its data. The form and every public
 * field are passed by reference to LS.Widgets.CitrixOverview.Load, so that call can set the pool
 * lists, the section flags and the height.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS.Models.Citrix;



public class Widgets_CitrixOverview : LS.BaseControl
{
    protected Button save;
    protected HtmlForm WidgetForm;
    public List<CitrixPool> Pools;
    public List<CitrixHost> HostsWithNoPool;
    public bool Showhosts;
    public bool Showguests;
    public bool Showstorages;
    public bool Shownetworks;
    public bool Showvdi;
    public bool Showtemplates;
    public bool DefaultExpanded;
    public string Height;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.General.CheckWebsiteAccess();
        // The access check runs before Load, so no widget data is fetched until CheckWebsiteAccess
        // has returned.
        LS.Widgets.CitrixOverview.Load(sender, e, ref WidgetForm, ref Pools, ref HostsWithNoPool, ref Showhosts, ref Showguests, ref Showstorages, ref Shownetworks, ref Showvdi, ref Showtemplates, ref DefaultExpanded, ref Height);
    }

}
