/*
 * Shows a full-window notice that the browser is not supported, with an icon, a heading and a list
 * of browsers to use instead. The page builds on the IENotSupported class. Its render delegate
 * writes the whole markup plus a jQuery ready handler that vertically offsets the notice.
 */
using LS;
using System.Web;
using System.Web.UI;

namespace ASP
{
  public class ienotsupported_aspx : global::IENotSupported, IHttpHandler
  {
    private static bool __initialized;
    private static object __fileDependencies;

    private void __BuildControlTree(ienotsupported_aspx __ctrl)
    {
      // Only culture setup and the render delegate are applied here; no encoding, view state or
      // event validation settings are set, unlike the other pages.
      __ctrl.InitializeCulture();
      __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__control1));
    }

    private void __Render__control1(HtmlTextWriter __w, Control parameterContainer)
    {
      // The ready handler sets the top padding of #ieoderr to half of the window height minus 400
      // pixels, truncated by parseInt; a 1000-pixel window gives (1000 - 400) / 2 = 300px.
      __w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\'#ieoderr\').css(\'padding-top\', parseInt((parseInt($(window).height()) - 400) / 2) + \'px\');\r\n    })\r\n</script>\r\n<div style=\"margin: 0; padding: 0; width: 100%; height: 100%; display: table;\" id=\"ieoderr\">\r\n    <div style=\"display: table-cell; text-align: center; vertical-align: middle;\">\r\n        <table style=\"display: inline-block;\">\r\n            <tr>\r\n                <td align=\"center\">\r\n                    <img alt=\"\" src=\"");
      // The icon's URL is PathPrefix followed by images/Unsupported_Browser_Icon.png.
      __w.Write(General.PathPrefix());
      __w.Write("images/Unsupported_Browser_Icon.png\"/>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td align=\"center\">\r\n                    <h1>Your browser is not supported.</h1>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td align=\"center\" style=\"color: #999999;\">\r\n                    <span>We created the Ralvorix web console with the latest technology standards to ensure a fast and safe user experience.</span><br />\r\n                    <span>Unfortunately, the version of Internet Explorer you\'re using does not support these technologies.</span><br/>\r\n                    <span>Please use one of these web browsers instead: Internet Explorer 11, the latest version of Firefox or Chrome.</span>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n</div>");
    }

    protected override void FrameworkInitialize()
    {
      base.FrameworkInitialize();
      this.__BuildControlTree(this);
      this.AddWrappedFileDependencies(ienotsupported_aspx.__fileDependencies);
      this.Request.ValidateInput();
    }

    public override int GetTypeHashCode()
    {
      return 909526700;
    }

    public override void ProcessRequest(HttpContext context)
    {
      base.ProcessRequest(context);
    }

    public ienotsupported_aspx()
    {
      this.AppRelativeVirtualPath = "~/IENotSupported.aspx";
      if (ienotsupported_aspx.__initialized)
        return;
      // Both the markup file and its code file are registered as dependencies, so a change to
      // either one invalidates the page.
      ienotsupported_aspx.__fileDependencies = (object) this.GetWrappedFileDependencies(new string[2]{ "~/IENotSupported.aspx", "~/IENotSupported.aspx.cs" });
      ienotsupported_aspx.__initialized = true;
    }
  }
}
