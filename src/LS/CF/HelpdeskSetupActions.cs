using System;
using System.Web;

namespace LS.CF
{
    /// <summary>
    /// The request handler of the helpdesk setup actions page.
    /// </summary>
    public static class HelpdeskSetupActions
    {
        /// <summary>
        /// Reads the helpdesk setup row (htblSystemSettings) again into Application["hdsetup"].
        /// </summary>
        public static void Load(object sender, EventArgs e)
        {
            HttpContext.Current.Application["hdsetup"] = DB.ExecuteDataset("SELECT * FROM htblSystemSettings");
        }
    }
}
