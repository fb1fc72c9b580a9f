/*
 * Checks the current user for helpdesk write permission, then fills public fields with a cloned
 * copy of the cached knowledgebase categories and the application-wide helpdesk setup table,
 * including its article limit.
 */
using LS;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.Models.Helpdesk;
using System;
using System.Collections.Generic;
using System.Data;

public partial class Knowledgebase_Knowledgebase_Default : NoViewStatePage
{
    public Dictionary<int, KBCategory> kbcategories;
    public DataTable kbsetup;
    public int maxkbarticles;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.OperationsHelpdeskWrite);
        kbcategories = KBCategoryController.GetClonedCachedKbCategories();
        kbsetup      = (DataTable)this.Application["hdsetup"];
        // Parses the first setup row's maxkbarticles value as text, so an empty table or a
        // non-numeric value throws here.
        maxkbarticles = int.Parse(((DataTable)this.Application["hdsetup"]).Rows[0]["maxkbarticles"].ToString());
    }
}
