/*
 * Code-behind for the news widget. Page_Load checks access and role, sets the form action and
 * calls ShowWidget. ShowWidget reads the RSS feed through a proxy, or directly if the proxy
 * returns nothing, then maps it to a model and serializes it to JSON. The JSON goes into items and
 * any failure into Exception instead of being thrown; the rendering subclass reads these two
 * fields.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.ServiceModel.Syndication;
using System.Xml;
using System.IO;

using LS;
using LS.Extensions;

public partial class Controls_ralvorixnews : LS.BaseControl, System.Web.SessionState.IReadOnlySessionState
{
#pragma warning disable 1591
    protected System.Web.UI.HtmlControls.HtmlForm WidgetForm;
    public string MyCount;
    public string MyUrl;
    public string Layout;
    /// <summary>
    /// JSON of the mapped feed; stays null when fetching or parsing fails.
    /// </summary>
    public string items;
    /// <summary>
    /// Set only by the catch in ShowWidget; when not null the rendered widget shows the error in
    /// place of the feed.
    /// </summary>
    public Exception Exception;

    protected void Page_Load(object sender, EventArgs e)
    {
        General.CheckWebsiteAccess();
        // Users need either Full permission or agent status.
        if (!LS.User.Current().IsInRole(LS.Enums.Permission.Full) && !LS.User.Current().IsAgent())
            Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + LS.Models.WebUser.GetPermissionDescription(LS.Enums.Permission.Full) + "%20or%20Agent%20Permissions");

        WidgetForm.Action = FormAction;

        ShowWidget();

        MyCount = "5";
        Layout = "2";
    }

    private void ShowWidget()
    {
        // Outgoing TLS settings are adjusted before any request to the feed.
        LS.Utility.ConnectionSettings.CheckAndEnableTlsSslForOutgoingConnections();

        try
        {
            var result = LS.Widgets.RSS.Proxy.GetFeedThroughProxy("https://www.ralvorix.example/blog-rss.aspx");
            
            XmlReader reader;
            // A null, empty or whitespace proxy result falls back to reading the URL directly with
            // DTDs ignored.
            if (string.IsNullOrWhiteSpace(result))
            {
                var textReader = new XmlTextReader("https://www.ralvorix.example/blog-rss.aspx");
                textReader.DtdProcessing = DtdProcessing.Ignore;
                reader = textReader;
            }
            else
            {
                var sr = new StringReader(result);
                reader = XmlReader.Create(sr);
            }

            SyndicationFeed wordpressfeed = SyndicationFeed.Load(reader);
  
            LS.Models.RSS.Feed main = reader.MapRssFeed(wordpressfeed);

            items = Newtonsoft.Json.JsonConvert.SerializeObject(main);
        }
        catch (Exception fex)
        {
            this.Exception = fex;
        }
    }
}
#pragma warning restore 1591
