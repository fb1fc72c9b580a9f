using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Caching;
using LS.Controllers.Helpdesk;
using LS.Models;
using LS.Controllers;
using LS.Models.Helpdesk;











    public partial class Cache_Default : System.Web.UI.Page
    {
    }
