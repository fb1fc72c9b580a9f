using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Enums;

public partial class Assets : LSPage
{
}
