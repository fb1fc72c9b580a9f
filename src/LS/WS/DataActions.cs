using System;
using System.Data;
using System.Globalization;
using System.Web;
using LS.Enums;

namespace LS.WS
{
    /// <summary>
    /// Reads settings of the helpdesk setup row (Application["hdsetup"], htblSystemSettings).
    /// </summary>
    public static class DataActions
    {
        /// <summary>
        /// The setting's text ("" when the row or the column is missing).
        /// </summary>
        public static string GetSetting(Setting setting)
        {
            DataTable setup = HttpContext.Current == null ? null : HttpContext.Current.Application["hdsetup"] as DataTable;
            if (setup == null)
            {
                setup = DB.ExecuteDataset("SELECT * FROM htblSystemSettings");
            }
            string column = setting.ToString();
            return setup.Rows.Count > 0 && setup.Columns.Contains(column) ? Convert.ToString(setup.Rows[0][column], CultureInfo.InvariantCulture) : "";
        }

        /// <summary>
        /// A time offset ("hh:mm:ss", "-hh:mm") as a time span; zero when the text is no offset.
        /// </summary>
        public static TimeSpan ConvertStringToDate(string value)
        {
            TimeSpan offset;
            string text = (value ?? "").Trim();
            bool negative = text.StartsWith("-");
            if (!TimeSpan.TryParse(negative ? text.Substring(1) : text, CultureInfo.InvariantCulture, out offset))
            {
                return TimeSpan.Zero;
            }
            return negative ? offset.Negate() : offset;
        }
    }
}
