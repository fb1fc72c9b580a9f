using System.Web;
using LS.Models.Helpdesk;
using LS.Controllers.Helpdesk;
using LS.Controllers;
using LS.Models;







    public partial class Cache_AutoClosingRule : System.Web.UI.Page
    {
    }
