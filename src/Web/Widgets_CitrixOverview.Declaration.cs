using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using LS.Controllers;
using LS.Enums;
using LS.Models.Citrix;
using LS.WebControls;

public partial class Widgets_CitrixOverview : System.Web.UI.Page
{
}
