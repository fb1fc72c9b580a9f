using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography;
using System.Web;
using LS;

/// <summary>
/// Base of the per-server settings pages: an open database connection for the request, the
/// scanning servers to choose from (?server=), the message area and the per-server secrets
/// (Application[server + LastInitTime] with the session's Salt) that protect passwords in the
/// form.
/// </summary>
public class BasePage : NoViewStatePage
{
    protected const string LastInitTime = "_LastInitTime";

    private SqlConnection _connection;

    /// <summary>
    /// The scanning servers (tsysASServers) after GetServers.
    /// </summary>
    public DataTable Servers;

    /// <summary>
    /// Messages ShowMessage wrote, as HTML, for the page to show.
    /// </summary>
    public string MessageHtml = "";

    protected SqlConnection Connection
    {
        get
        {
            if (_connection == null)
            {
                _connection = DataHandler.GetConnection();
                _connection.Open();
            }
            return _connection;
        }
    }

    /// <summary>
    /// The version of the web console.
    /// </summary>
    protected Version AppVersion
    {
        get { return new Version(General.GetWebversion()); }
    }

    protected override void OnInit(EventArgs e)
    {
        if (Session["Salt"] == null)
        {
            byte[] salt = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }
            Session["Salt"] = Convert.ToBase64String(salt);
        }
        base.OnInit(e);
    }

    protected override void OnUnload(EventArgs e)
    {
        if (_connection != null)
        {
            _connection.Dispose();
            _connection = null;
        }
        base.OnUnload(e);
    }

    /// <summary>
    /// The page's address for the first scanning server, where a request without a server is
    /// sent.
    /// </summary>
    protected string GetScanServer()
    {
        object first = DB.ExecuteScalar("SELECT TOP 1 Servername FROM tsysASServers ORDER BY Servername");
        return Request.Url.AbsolutePath + "?server=" + HttpUtility.UrlEncode(first == null ? "" : first.ToString());
    }

    /// <summary>
    /// Reads the scanning servers and fills the form with the options of the chosen one.
    /// </summary>
    protected void GetServers()
    {
        Servers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
        string server = Request["server"];
        if (!string.IsNullOrEmpty(server))
        {
            if (Application[server + LastInitTime] == null)
            {
                Application[server + LastInitTime] = DateTime.UtcNow.Ticks.ToString();
            }
            FillFormOptions(server);
        }
    }

    /// <summary>
    /// Fills the form's controls with a server's options; pages with a form override it.
    /// </summary>
    public virtual void FillFormOptions(string server)
    {
    }

    protected void ShowMessage(string message, string cssClass)
    {
        MessageHtml += "<div class=\"" + HttpUtility.HtmlAttributeEncode(cssClass) + "\">" + message + "</div>";
    }

    /// <summary>
    /// The folder (with a trailing separator) of the scanning service's files on a server:
    /// appSettings "ServiceFolder", in which {server} stands for the server's name.
    /// </summary>
    protected string ServerPath(string server)
    {
        string folder = (ConfigurationManager.AppSettings["ServiceFolder"] ?? "").Replace("{server}", server ?? "");
        return folder == "" || folder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? folder : folder + Path.DirectorySeparatorChar;
    }

    /// <summary>
    /// Lets the server's new options take effect: the cached server list is dropped and the
    /// server's form secret renewed.
    /// </summary>
    protected void UpdateScanServerSettings()
    {
        HttpRuntime.Cache.Remove("DB_web60scanServers");
        string server = Request["server"];
        if (!string.IsNullOrEmpty(server))
        {
            Application[server + LastInitTime] = DateTime.UtcNow.Ticks.ToString();
        }
    }
}
