/*
 * ASP.NET Web Forms page class; loading performs no work of its own.
 */
using System;
using System.Web;
using LS.Models.Helpdesk;
using LS.Controllers.Helpdesk;
using LS.Controllers;
using LS.Models;







    public partial class Cache_Source : System.Web.UI.Page
    {
        /// <summary>
        /// Empty, so a request runs only the base Page lifecycle.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
