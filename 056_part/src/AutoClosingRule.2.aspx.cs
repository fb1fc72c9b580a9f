using System.Web;
using LS.Engine.Cache;
using LS.Models.Helpdesk;
using LS.Controllers.Helpdesk;
using LS.Controllers;
using LS.Utilities;
using LS.Models;
using LS.Utilities.Global;
using LS.Web.Caching;







    public partial class Cache_AutoClosingRule : System.Web.UI.Page
    {
    }
