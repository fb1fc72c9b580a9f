/*
 * Checks the current user's website access on each load, then has RelationalMapping.Load fill the
 * public relationTypes table by reference.
 */
using System;
using LS;
using System.Data;

public partial class configuration_RelationalMapping_Default : LS.NoViewStatePage
{
    public DataTable relationTypes;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
        LS.CF.RelationalMapping.Load(ref relationTypes);
    }
   
}
