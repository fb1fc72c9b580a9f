/*
 * Lets a user rename the web tab given by the tabID query string and, with the GlobalTabs
 * permission, switch it between global and non-global. A first load fills the form from the stored
 * tab. A postback saves the posted name first, then the global flag and sort order.
 */
using System;
using LS;
using LS.Controllers;
using LS.Models;
using System.Web;

public partial class EditTab : NoViewStatePage
{
    public string pageid = "0";
    public int tabid;
    public bool helpdesk;
    private readonly WebTabController _webTabController = new WebTabController();

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.ViewReports);

        if (User.Current().IsInRole(Enums.Permission.GlobalTabs))
        {
            globalConfig.Visible = true;
        }

        // A missing or non-numeric tabID leaves only the visibility setup done. The parsed tabid
        // is also read later by UpdateTab and MakeTabGlobal.
        if (int.TryParse(Request.QueryString["tabID"], out tabid))
        {
            var webTab = _webTabController.GetWebTabByTabId(tabid);
            if (webTab != null)
            {
                if (IsPostBack)
                {
                    // Only GlobalTabs holders may change a global tab, while any user may edit a
                    // non-global one.
                    if (User.Current().IsInRole(Enums.Permission.GlobalTabs) || !webTab.GlobalTabs)
                    {
                        UpdateTab(Request.Form["txtTabs"], webTab);
                        // Helpdesk tabs are never made global, because the flag is forced to false
                        // for them whatever the checkbox says.
                        if (User.Current().IsInRole(Enums.Permission.GlobalTabs))
                            MakeTabGlobal(!webTab.Helpdesk && isGlobal.Checked, webTab);
                        
                    }
                }
                else
                {
                    txtTabID.Value = tabid.ToString();
                    // Helpdesk tabs hide the global option, which matches the forced false on
                    // postback.
                    if (webTab.Helpdesk) {
                        globalConfig.Visible = false;
                    }
                    PopulateTab(webTab);
                }
            }
        }
    }

    private void UpdateTab(string newName, LS.Models.WebTab webTab)
    {
        if (User.Current().IsInRole(Enums.Permission.GlobalTabs) || !webTab.GlobalTabs) {
            _webTabController.UpdateWebTabName(tabid, newName);
            // The saved name is echoed back, HTML-encoded, as the response body.
            Response.Write(HttpUtility.HtmlEncode(newName));
        }
    }

    private void PopulateTab(LS.Models.WebTab webTab)
    {
        txtTabs.Value = webTab.TabName;
        isGlobal.Checked = webTab.GlobalTabs;
    }

    private void MakeTabGlobal(bool isGlobal, WebTab webTab)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.GlobalTabs);

        var sortOrder = webTab.Sortorder;
        // The sort order moves only when the global flag actually changes; otherwise the existing
        // value is written back.
        if (isGlobal != webTab.GlobalTabs)
        {
            var lastElementSortOrder = _webTabController.GetSortOrderOfLastGlobalTab();

            if (isGlobal) {
                // For example, if the last global tab has sort order 5, a tab becoming global gets
                // 4 and a tab leaving global gets 6.
                sortOrder = lastElementSortOrder - 1;
            } else {
                sortOrder = lastElementSortOrder + 1;
            }
        }

        _webTabController.SetGlobalAndSortOrderOfTab(tabid, isGlobal, sortOrder);
    }
}
