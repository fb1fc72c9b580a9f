/*
 * ASP.NET Web Forms page class deriving from Page; its load handler adds no behaviour of its own.
 */
using System;
using System.Web;
using LS.Engine.Cache;
using LS.Models.Helpdesk;
using LS.Controllers.Helpdesk;
using LS.Controllers;
using LS.Utilities;
using LS.Models;
using LS.Utilities.Global;
using LS.Web.Caching;







    public partial class Cache_Team : System.Web.UI.Page
    {
        /// <summary>
        /// Left empty: loading runs only the inherited Page lifecycle, with no caching work here.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
