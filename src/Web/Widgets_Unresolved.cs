using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;

public partial class Widgets_Unresolved : LsPage
{
}
