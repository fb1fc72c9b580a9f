using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>
    /// Saves an item's wait time. The edited cell posts its id (the item's CFGCode) and value
    /// (days); the checkboxes post their row's waitdays cell under "waitdays" with the item in
    /// "idd", "enabled" (off stores -1) and "trackchanges".
    /// </summary>
    public static class ItemwaitTimeActions
    {
        public static void Load(object sender, EventArgs e)
        {
            var page = (Page)sender;
            HttpRequest request = page.Request;
            // The edited cell posts its id; the boxes post their row, whose item is the cell "idd".
            string code = request["id"] ?? request["row_id"] ?? request["idd"];
            if (string.IsNullOrEmpty(code))
            {
                return;
            }
            var result = new JsReturnObject();
            int days;
            string value = request["value"] ?? request["waitdays"];
            bool enable = string.Equals(request["enabled"], "true", StringComparison.OrdinalIgnoreCase) || request["enabled"] == "1";
            if (request["enabled"] != null && !enable)
            {
                days = -1;
            }
            else if (enable && string.IsNullOrEmpty(value))
            {
                // An item switched back on gets the 5 days the page then shows.
                days = 5;
            }
            else if (request["enabled"] == null && request["value"] == null)
            {
                // The History box: its row's days stay as they are.
                days = int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out days) ? days : -1;
            }
            else if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out days) || days < 0)
            {
                result.Error = true;
                result.Emsg = Tr.Do("Please enter a number of days.");
                page.Response.Write(result.GetJson());
                return;
            }
            DB.ExecuteNonQuery("UPDATE TsysWaittime SET Waitdays = @days WHERE CFGCode = @code", DB.NewDBParameter("@days", days), DB.NewDBParameter("@code", code));
            if (request["trackchanges"] != null)
            {
                bool track = string.Equals(request["trackchanges"], "true", StringComparison.OrdinalIgnoreCase) || request["trackchanges"] == "1";
                DB.ExecuteNonQuery("UPDATE TsysWaittime SET trackchanges = @track WHERE CFGCode = @code", DB.NewDBParameter("@track", track), DB.NewDBParameter("@code", code));
            }
            result.ReturnValue = days;
            page.Response.Write(request["value"] != null ? HttpUtility.HtmlEncode(days.ToString(CultureInfo.InvariantCulture)) : result.GetJson());
        }
    }
}
