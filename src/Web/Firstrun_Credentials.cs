/*
 * On each load, fills public fields with the first-run credentials, a 64-bit flag and the server
 * name from LS.WS.FirstRun.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;

public partial class Firstrun_Credentials : System.Web.UI.Page
{
    public bool Is64Bit;
    public string ServerName;
    /// <summary>
    /// Starts empty, but Page_Load replaces it with the list returned through the out parameter.
    /// </summary>
    public List<LS.Models.FirstRunCredential> Credentials = new List<LS.Models.FirstRunCredential>();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.FirstRun.GetFirstRunCredentials(out Credentials, out Is64Bit, out ServerName);
    }
}
