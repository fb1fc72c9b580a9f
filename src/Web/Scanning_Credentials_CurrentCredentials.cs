using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS;
using LS.Enums;
using LS.Extensions;
using LS.Controllers;
using LS.Models;

public partial class Scanning_Credentials_CurrentCredentials : System.Web.UI.Page
{
    public DataTable credentials = new DataTable();
    public DataTable globalcredentials = new DataTable();
    public int amount = 0;
    public List<string> UniqueIps = new List<string>();
    public bool hasherror = false;
    public DataTable Uniqueipcredentials;
    public DataTable Uniquewindowscredentials;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The CF loader fills these fields by ref, and the markup reads them after Page_Load
        // returns.
        CF.CurrentCredentials.Load(sender, e, ref credentials, ref globalcredentials, ref hasherror, ref amount);
    }

    public string CheckLoginAssigned(string login)
    {
        // Only an empty string gets the red warning; a null login goes to HtmlEncode instead.
        if (login == "")
        {
            return "<span style='color: rgb(255, 0, 0);'>no login assigned</span>";
        }
        else
        {
            // Logins are stored values, so they are encoded before being written into the page.
            return Server.HtmlEncode(login);
        }
    }
}
