using System;
using System.Data;

namespace LS.Settings
{
    /// <summary>
    /// Helpdesk settings of the helpdesk setup row (Application["hdsetup"]).
    /// </summary>
    public static class HelpdeskConfig
    {
        /// <summary>
        /// Whether rules and templates apply to several ticket types and states at once
        /// (hdsetup.multiselectmode).
        /// </summary>
        public static bool MultiSelectMode
        {
            get
            {
                DataTable setup = System.Web.HttpContext.Current == null ? null : System.Web.HttpContext.Current.Application["hdsetup"] as DataTable;
                return setup != null && setup.Rows.Count > 0 && setup.Columns.Contains("multiselectmode") && Utils.FixDbNull<bool>(setup.Rows[0]["multiselectmode"]);
            }
        }
    }
}
