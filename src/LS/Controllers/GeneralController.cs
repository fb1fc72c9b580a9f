using System;

namespace LS.Controllers
{
    /// <summary>
    /// Date helpers of the settings pages.
    /// </summary>
    public static class GeneralController
    {
        /// <summary>
        /// A time of the server's clock in the helpdesk's time zone (the setting's offset).
        /// </summary>
        public static DateTime ConvertToLocal(DateTime serverTime, TimeSpan offset)
        {
            return serverTime.Add(offset);
        }
    }
}
