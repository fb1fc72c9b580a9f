/*
 * Code-behind for a scanning queue page that checks the scanning-config role and then has
 * ScanningQueue.Load fill the public fields, which hold scan process data, server rows, Windows
 * scanning data and license text.
 */
using System;
using System.Data;
using LS;
using System.Web;
using LS.CF;

public partial class Scanning_ScanningQueue_Default : LS.NoViewStatePage
{
    public DataTable Ipscanp;
    public int Ipscanproc;
    public String Scanserver;
    public DataRow Serverinfo;
    public DataTable Servers;
    public DataTable Windowsscanning;
    public int Windowsscanproc;
    public string license;



    protected void Page_Load(object sender, EventArgs e)
    {
        //Check if we may see scanning stuff
        LS.User.Current().CheckRoleRedirect(Enums.Permission.ScanningConfig);

        //Fill all scanning informat
        ScanningQueue.Load(ref Ipscanp, ref Ipscanproc, ref Scanserver, ref  Serverinfo, ref Servers, ref Windowsscanning, ref Windowsscanproc, ref license);
    }
}
