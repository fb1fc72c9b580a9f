/*
 * Serves a fixed not-found page: the response gets status 404 and an XHTML document whose head
 * holds the title "404 Page not found" and whose body holds a short error line. The constructor
 * fills the static file-dependency list once per type. FrameworkInitialize then builds the head
 * control and registers __Render__control1 as the page's render delegate. That delegate sets the
 * status and writes the markup around the head.
 */
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ASP
{
  public class _404_aspx : Page, IReadOnlySessionState, IRequiresSessionState, IHttpHandler
  {
    /// <summary>
    /// Both statics are shared by every instance; __initialized makes the constructor compute
    /// __fileDependencies only for the first instance created.
    /// </summary>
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

    private HtmlTitle __BuildControl__control3()
    {
      HtmlTitle htmlTitle = new HtmlTitle();
      ((IParserAccessor) htmlTitle).AddParsedSubObject((object) new LiteralControl("404 Page not found"));
      return htmlTitle;
    }

    private HtmlHead __BuildControl__control2()
    {
      HtmlHead htmlHead = new HtmlHead("head");
      HtmlTitle tHeadControl = this.__BuildControl__control3();
      ((IParserAccessor) htmlHead).AddParsedSubObject((object) tHeadControl);
      return htmlHead;
    }

    private void __BuildControlTree(_404_aspx __ctrl)
    {
      __ctrl.ResponseEncoding = "utf-8";
      __ctrl.EnableViewState = false;
      __ctrl.EnableEventValidation = false;
      __ctrl.InitializeCulture();
      HtmlHead htmlHead = this.__BuildControl__control2();
      ((IParserAccessor) __ctrl).AddParsedSubObject((object) htmlHead);
      __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__control1));
    }

    private void __Render__control1(HtmlTextWriter __w, Control parameterContainer)
    {
      // Status and StatusCode are set during render, before the markup is written, so any earlier
      // status on the response is replaced with 404.
      this.Response.Status = "404 Not Found";
      this.Response.StatusCode = 404;
      __w.Write("\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n");
      // Controls[0] is the HtmlHead added in __BuildControlTree, the page's only child, so it is
      // rendered between the html opening tag and the body.
      parameterContainer.Controls[0].RenderControl(__w);
      __w.Write("\r\n<body>\r\n   404 Error: This page cannot be found.\r\n</body>\r\n</html>\r\n");
    }

    protected override void FrameworkInitialize()
    {
      base.FrameworkInitialize();
      this.__BuildControlTree(this);
      this.AddWrappedFileDependencies(_404_aspx.__fileDependencies);
      this.Request.ValidateInput();
    }

    public override int GetTypeHashCode()
    {
      return 1238305174;
    }

    public override void ProcessRequest(HttpContext context)
    {
      base.ProcessRequest(context);
    }

    public _404_aspx()
    {
      this.AppRelativeVirtualPath = "~/404.aspx";
      if (_404_aspx.__initialized)
        return;
      _404_aspx.__fileDependencies = (object) this.GetWrappedFileDependencies(new string[1]{ "~/404.aspx" });
      _404_aspx.__initialized = true;
    }
  }
}
