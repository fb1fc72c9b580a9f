/*
 * Answers autosuggest requests with XML. After a permission check for Mainconsoleview, the render
 * delegate clears the response and, when a q value is present, writes General.GetXML's result for
 * it as text/xml.
 */
using LS;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;

namespace ASP
{
  public class autosuggest_aspx : Page, IReadOnlySessionState, IRequiresSessionState, IHttpHandler
  {
    private static bool __initialized;
    private static object __fileDependencies;

    protected DefaultProfile Profile
    {
      get
      {
        return (DefaultProfile) this.Context.Profile;
      }
    }

    protected override bool SupportAutoEvents
    {
      get
      {
        return false;
      }
    }

    protected global_asax ApplicationInstance
    {
      get
      {
        return (global_asax) this.Context.ApplicationInstance;
      }
    }

    private void __BuildControlTree(autosuggest_aspx __ctrl)
    {
      __ctrl.ResponseEncoding = "utf-8";
      __ctrl.EnableViewState = false;
      __ctrl.EnableEventValidation = false;
      __ctrl.InitializeCulture();
      __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__control1));
    }

    private void __Render__control1(HtmlTextWriter __w, Control parameterContainer)
    {
      LS.User.Current().CheckRoleRedirect(Enums.Permission.Mainconsoleview);
      // Clear drops anything already buffered, so the body holds only the XML, or nothing at all
      // when q is missing or empty, in which case the default content type stays.
      this.Response.Clear();
      if (string.IsNullOrEmpty(this.Request["q"]))
        return;
      this.Response.ContentType = "text/xml";
      // Request["q"] looks in the query string, form, cookies and server variables, and the value
      // is decoded once more here; for example q=a%2Bb arrives as "a+b" and UrlDecode turns the
      // plus into a space, giving "a b".
      this.Response.Write(General.GetXML(this.Server.UrlDecode(this.Request["q"])));
    }

    protected override void FrameworkInitialize()
    {
      base.FrameworkInitialize();
      this.__BuildControlTree(this);
      this.AddWrappedFileDependencies(autosuggest_aspx.__fileDependencies);
    }

    public override int GetTypeHashCode()
    {
      return 5381;
    }

    public override void ProcessRequest(HttpContext context)
    {
      base.ProcessRequest(context);
    }

    public autosuggest_aspx()
    {
      this.AppRelativeVirtualPath = "~/autosuggest.aspx";
      if (autosuggest_aspx.__initialized)
        return;
      autosuggest_aspx.__fileDependencies = (object) this.GetWrappedFileDependencies(new string[1]{ "~/autosuggest.aspx" });
      autosuggest_aspx.__initialized = true;
    }
  }
}
