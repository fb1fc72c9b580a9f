/*
 * Fills the public option and site tables for a page, once the current user passes an
 * administrator check.
 */
using System.Data;
using LS;
using LS.Enums;
using LS.CF;

public partial class Scanning_ScanningMethods_IpRangeSchedule : NoViewStatePage
{
    public DataTable OptionInformations = new DataTable();
    public DataTable SiteInformation = new DataTable();
    
    protected void Page_Load(object sender, System.EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Administrator);
        // Both tables start empty and are filled through ref arguments.
        ScanningServerActions.LoadOptions(sender, e, ref OptionInformations, ref SiteInformation);
    }
}
