/*
 * Renders an HTML fragment titled "Configuration report" for the asset named by the AssetID
 * request value, once the user passes a Mainconsoleview permission check. The render delegate
 * writes fixed table markup in pieces. It fills the gaps with the image path from
 * General.PathPrefix, the encoded AssetID, and the output of two other pages run through
 * Server.Execute, each given this request's query string. FrameworkInitialize builds the tree and
 * turns on request validation, and the constructor records the file dependency once per type.
 */
using LS;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;

namespace ASP
{
  public class configrep_aspx : Page, IReadOnlySessionState, IRequiresSessionState, IHttpHandler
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

    private void __BuildControlTree(configrep_aspx __ctrl)
    {
      // Only table markup is written, with no html or body element, and the content type is set to
      // text/html.
      __ctrl.ContentType = "text/html";
      __ctrl.ResponseEncoding = "utf-8";
      __ctrl.EnableViewState = false;
      __ctrl.EnableEventValidation = false;
      __ctrl.InitializeCulture();
      __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__control1));
    }

    private void __Render__control1(HtmlTextWriter __w, Control parameterContainer)
    {
      // The permission check comes first, before any markup reaches the writer.
      LS.User.Current().CheckRoleRedirect(Enums.Permission.Mainconsoleview);
      __w.Write("\r\n<table width=\"100%\" border=\"0\" cellspacing=\"1\" cellpadding=\"0\">\r\n    <tr>\r\n        <td>\r\n            <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n                <tr>\r\n                    <td>\r\n                        <table border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n                            <tr>\r\n                                <td valign=\"top\">\r\n                                    <img src=\"");
      __w.Write(General.PathPrefix());
      __w.Write("images/report.png\" width=\"48\" height=\"48\" hspace=\"4\" />\r\n                                </td>\r\n                                <td>\r\n                                    <table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n                                        <tr>\r\n                                            <td class=\"lijntje\">\r\n                                                <font size=\"4\"><b>\r\n                                                                   ");
      // HtmlEncode writes markup characters from the request as entities, so an AssetID of A<1
      // appears as A&lt;1.
      __w.Write(HttpUtility.HtmlEncode(this.Request["AssetID"]));
      __w.Write("\r\n                                                                   ");
      // QUERY_STRING holds the raw query without the question mark, so a request for
      // configrep.aspx?AssetID=7 runs incdescription.aspx?AssetID=7, which then sees the same
      // parameters; the relative path resolves against this page's folder.
      this.Server.Execute("incdescription.aspx?" + this.Request.ServerVariables["QUERY_STRING"]);
      __w.Write("</b></font>\r\n                                            </td>\r\n                                        </tr>\r\n                                        <tr>\r\n                                            <td class=\"bigt\">\r\n                                                Configuration report\r\n                                            </td>\r\n                                        </tr>\r\n                                    </table>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n            ");
      // The second included page runs after the header table closes, with the same query string as
      // the first.
      this.Server.Execute("inc-comptitel.aspx?" + this.Request.ServerVariables["QUERY_STRING"]);
      __w.Write("\r\n        </td>\r\n    </tr>\r\n</table>");
    }

    protected override void FrameworkInitialize()
    {
      base.FrameworkInitialize();
      this.__BuildControlTree(this);
      this.AddWrappedFileDependencies(configrep_aspx.__fileDependencies);
      // ValidateInput turns on request validation, which checks form, query string and cookie
      // values when they are read, including AssetID above.
      this.Request.ValidateInput();
    }

    public override int GetTypeHashCode()
    {
      return -1618563296;
    }

    public override void ProcessRequest(HttpContext context)
    {
      base.ProcessRequest(context);
    }

    public configrep_aspx()
    {
      this.AppRelativeVirtualPath = "~/configrep.aspx";
      if (configrep_aspx.__initialized)
        return;
      configrep_aspx.__fileDependencies = (object) this.GetWrappedFileDependencies(new string[1]{ "~/configrep.aspx" });
      configrep_aspx.__initialized = true;
    }
  }
}
