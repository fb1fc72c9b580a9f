/*
 * Renders a titled 'License required' box whose inner cell is filled by running incfreeware.aspx
 * with Server.Execute in the same request.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS;
using LS.WS;

namespace ASP
{
    public class freeware_aspx : global::System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
    {
	
        private void __Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
        {
    __w.Write(@"
<table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""0"" class=""boxg"">
  <tr>
    <td class=""mhead"" ><img src=""");
    __w.Write(LS.General.PathPrefix());
    __w.Write(@"images/premium.png"" width=""16"" height=""16"" align=""absbottom"" /> License required</td>
  </tr>
  <tr>
    <td><div class=""mcontent0"">
        <table width=""100%"" border=""0"" cellspacing=""8"" cellpadding=""2"">
          <tr>
            <td>");
 // Server.Execute runs the child page in the current request and writes its output to the current
 // response; an exception in the child page surfaces here wrapped in an HttpException.
 Server.Execute("incfreeware.aspx"); 
    __w.Write("</td>\r\n          </tr>\r\n        </table>\r\n    </div></td>\r\n  </tr>\r\n</table>\r\n");
        }
    }
}
