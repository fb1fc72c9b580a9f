using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Newtonsoft.Json;

namespace LS.Widgets
{
    /// <summary>
    /// The settings of a widget on a dashboard tab, kept as JSON in tsysWebTabControls.Settings
    /// under the widget's id (the TabControlID its page is loaded with).
    /// </summary>
    public class WidgetSettings
    {
        private readonly Dictionary<string, string> _values;

        private WidgetSettings(int tabControlId, Dictionary<string, string> values)
        {
            TabControlId = tabControlId;
            _values = values;
        }

        public int TabControlId { get; private set; }

        /// <summary>
        /// The settings of the widget the request is for (TabControlID), empty when it has none.
        /// </summary>
        public static WidgetSettings ForRequest()
        {
            int id;
            int.TryParse(HttpContext.Current.Request["TabControlID"], out id);
            return Load(id);
        }

        public static WidgetSettings Load(int tabControlId)
        {
            object json = DB.ExecuteScalar("SELECT Settings FROM tsysWebTabControls WHERE TabControlID = @id", DB.NewDBParameter("@id", tabControlId));
            Dictionary<string, string> values = null;
            if (json != null && json != DBNull.Value && json.ToString() != "")
            {
                try
                {
                    values = JsonConvert.DeserializeObject<Dictionary<string, string>>(json.ToString());
                }
                catch (JsonException ex)
                {
                    ErrorLogging.LogToFile(ex, "Widget settings " + tabControlId);
                }
            }
            return new WidgetSettings(tabControlId, values ?? new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase));
        }

        public string Get(string name, string defaultValue = "")
        {
            string value;
            return _values.TryGetValue(name, out value) && value != null ? value : defaultValue;
        }

        public int GetInt(string name, int defaultValue)
        {
            int value;
            return int.TryParse(Get(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public bool GetBool(string name, bool defaultValue)
        {
            string value = Get(name);
            return value == "" ? defaultValue : value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase) || value == "on";
        }

        public void Set(string name, object value)
        {
            _values[name] = Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public void Save()
        {
            DB.ExecuteNonQuery("UPDATE tsysWebTabControls SET Settings = @settings WHERE TabControlID = @id",
                DB.NewDBParameter("@settings", JsonConvert.SerializeObject(_values)), DB.NewDBParameter("@id", TabControlId));
        }

        /// <summary>
        /// For the widgets that read their settings as their form's fields in the query value Data (time chart,
        /// vCenter, AWS and Exchange overviews): the form posts to the widget itself; a post keeps its fields as the
        /// widget's settings and answers with the widget shown with them, by a redirect to it with Data, as the
        /// dashboard loads it (Dashboard.Init passes each widget its settings so).
        /// </summary>
        public static void KeepFormData(Page page)
        {
            WidgetSettings settings = ForRequest();
            string url = page.Request.FilePath + "?tabcontrolid=" + settings.TabControlId;
            var form = page.FindControl("WidgetForm") as HtmlForm;
            if (form != null)
            {
                form.Action = url;
            }
            if (page.IsPostBack)
            {
                settings._values.Clear();
                foreach (string name in page.Request.Form.AllKeys.Where(k => k != null && !k.StartsWith("__", StringComparison.Ordinal)))
                {
                    settings.Set(name, page.Request.Form[name]);
                }
                settings.Save();
                page.Response.Redirect(url + "&Data=" + HttpUtility.UrlEncode(settings.FormData()));
            }
        }

        /// <summary>
        /// The settings as the widget form's fields (Data): tabcontrolid and each setting, URL-encoded.
        /// </summary>
        public string FormData()
        {
            return "tabcontrolid=" + TabControlId + string.Concat(_values.Select(v => "&" + HttpUtility.UrlEncode(v.Key) + "=" + HttpUtility.UrlEncode(v.Value)));
        }
    }
}
