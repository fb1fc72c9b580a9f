/*
 * Login page: on load it redirects old Internet Explorer versions away, lets LS.WS.Login.Load fill
 * the page fields through ref parameters, localizes the form text and prefills the name box and
 * picture from the previous login. Both buttons pass the name box, validator and adminlogin to
 * LS.WS.Login.LoginBtnClick; Page_Load runs before the click handlers, so those fields are already
 * set.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Security.Cryptography;
using LS;

public partial class login : LS.NoViewStatePage
{
    public bool adminlogin = false;
    public DataRow customlayout;
    public bool oldwebbrowser = false;

    /// <summary>
    /// Set by Login.Load; entries 0 and 1 form the previous backslash-joined account name, and
    /// entry 3 feeds the thumbnail.
    /// </summary>
    public string[] previouslogin = new string[4];
    public string thisdomain = "";
    public bool indomain = true;
    public string hostname = "";
    
    protected void Page_Load(object sender, EventArgs e)
    {
        string iebrowsermode = General.GetIEBrowserMode();
        // These are substring tests on the mode text; the one-argument Response.Redirect ends the
        // response, so old browsers skip the rest.
        if (iebrowsermode.Contains("Internet Explorer 8") || iebrowsermode.Contains("Internet Explorer 9") || iebrowsermode.Contains("Internet Explorer 10") || iebrowsermode.Contains("IE7") || iebrowsermode.Contains("IE6"))
        {
            Response.Redirect(LS.General.PathPrefix() + "IENotSupported.aspx");
        }

        LS.WS.Login.Load(sender, e, ref adminlogin, ref customlayout, ref previouslogin, ref thisdomain, ref indomain, ref hostname, ref oldwebbrowser);
   

        NameTextBox.Attributes.Add("placeholder", Tr.Do("Username"));

        RequiredFieldValidator1.Text = Tr.Do("Name not filled in") + "!";
        RequiredFieldValidator1.ErrorMessage = Tr.Do("Name not filled in") + "!";

        LoginButton.Text = "WINDOWS " + Tr.Do("Login").ToUpper();

        defaultuser.Text = Tr.Do("Built-in Admin").ToUpper();

       
        CustomValidator1.ErrorMessage = Tr.Do("Invalid login credentials!");

        if (IsPostBack == false)
        {
            if (previouslogin[0] != null && previouslogin[1] != null && previouslogin[0] + '\\' + previouslogin[1] != "admin\\admin")
            {
                NameTextBox.Text = (thisdomain == previouslogin[0] ? "" : previouslogin[0] + '\\') + previouslogin[1];
            }
        }

        // A missing entry 3 becomes 0.
        userpicbox.ImageUrl = General.GetThumbnail(1, 75, Int32.Parse(previouslogin[3] ?? "0"), previouslogin[0] ?? "", previouslogin[1], "");
    }

    protected void LoginButton_OnClick(object sender, EventArgs e)
    {
        LS.WS.Login.LoginBtnClick(sender, e, NameTextBox, CustomValidator1, adminlogin);
    }

    protected void defaultuser_OnClick(object sender, EventArgs e)
    {
        NameTextBox.Text = "admin";

        LS.WS.Login.LoginBtnClick(sender, e, NameTextBox, CustomValidator1, adminlogin);

    }
   

    #region web form
    protected new DefaultProfile Profile
    {
        get { return (DefaultProfile)this.Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
    #endregion
}
