/*
 * Checks the configuration permission, then gathers a logo file name and the shared look table for
 * a header preview.
 */
using System;
using System.IO;

public partial class configuration_HelpdeskLook_HeaderExample : LS.NoViewStatePage
{
    public string hdlogo = "";
    public System.Data.DataTable hdheader = new System.Data.DataTable();
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);

        DirectoryInfo directory = new DirectoryInfo(LS.Enums.FolderMethods.GetPath(LS.Enums.LSFolder.HelpdeskLogo));
        try
        {
            // The first file found is used; an empty folder throws here, and the caught exception
            // leaves hdlogo empty.
            hdlogo = directory.GetFiles()[0].Name;
        }
        catch (Exception) { }

        hdheader = (System.Data.DataTable)Application["hdlook"];
    } 
}
