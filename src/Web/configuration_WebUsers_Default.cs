/*
 * Loads the login settings, the custom login layout and the website access value when the page
 * loads, and exposes them as public fields for the page markup to read. Any failure while loading
 * is logged and swallowed, so fields read after the failing step stay null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Web.Caching;
using LS;
using LS.Enums;
using LS.Models;

/// <summary>
/// Summary description for Webusers
/// </summary>
public partial class configuration_WebUsers_Default : System.Web.UI.Page
{


    public DataTable config;
    public DataRow customlayout;
    public string WebsiteAccess;

    /// <summary>
    /// The initializer runs when the page object is constructed, before Page_Load, so the session
    /// list is gathered anew for each request.
    /// </summary>
    public Dictionary<string, WebUser> sessions = WebUserRoles.GetCurrentWebSessions();

    private void Page_Error(object sender, EventArgs e)
    {
        LS.ErrHandler.CatchErr(Context, true);
    }

    /// <summary>
    /// The Error handler is attached here, so unhandled errors raised afterwards in the page
    /// lifecycle reach ErrHandler.CatchErr.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //error handling
        Error += new EventHandler(Page_Error);

        #region DB
        try
        {
            //Get Config
            string Q = "Select id,showbanner,adminlogin,banner, ForceHttps from weblogin";
            config = DB.GetData(Q);

            Q = @"SELECT logo,loginheaderheight,loginheaderimg,loginheadercolor,loginfootertext,loginfootertextcolor,
                    loginfooterheight,loginfooterimg,loginfootercolor,loginmessage,loginmessagecolor, loginCustomMessageVisible,
                    showloginheader,showloginfooter,showloginmessage,loginmessageposition,OverrideLoginPage from weblogin;";
            // Only the first row is used; an empty weblogin table makes Rows[0] throw, leaving
            // customlayout and WebsiteAccess null.
            customlayout = DB.GetData(Q).Rows[0];

            WebsiteAccess = WebUserRoles.GetWebsiteAccess();

        }
        catch (Exception ex)
        {

            // The exception is logged but not rethrown, so the page still renders.
            ErrHandler.WriteError(ex);
        }
        #endregion
    }
}
