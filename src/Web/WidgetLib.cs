using System.Collections.Generic;
using System.Web;

/// <summary>
/// The settings of one dashboard widget (Guid): the widget form's fields as the dashboard passes
/// them (the query value Data, the time chart form's fields under the names its page reads), then
/// the request's own values, then the values a time chart starts with (the last 7 days of all
/// assets as columns, no custom dates).
/// </summary>
public class WidgetLib
{
    private static readonly Dictionary<string, string> Defaults = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase)
    {
        { "Limit", "0" }, { "Amount", "0" }, { "widgetWidth", "0" }, { "TimeRange", "5" }, { "StartDate", "0001-01-01" }, { "EndDate", "0001-01-01" },
        { "Charttype", "1" }, { "Averages", "0" }, { "Totals", "0" }, { "Showlegend", "0" }, { "Legendposition", "east" }, { "ReportID", "-3" }
    };

    // The time chart form's fields (Data) under the names its page reads them by.
    private static readonly Dictionary<string, string> FormFields = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase)
    {
        { "report", "ReportID" }, { "chkAverages", "Averages" }, { "chkTotals", "Totals" }, { "chkShowlegend", "Showlegend" }, { "drplegendposition", "Legendposition" },
        { "txtheight", "Height" }, { "standardTimeRange", "TimeRange" }, { "startdate", "StartDate" }, { "enddate", "EndDate" }
    };

    private Dictionary<string, string> _settings;

    /// <summary>
    /// The settings of the widget with the given id, as the request that shows it carries them.
    /// </summary>
    public WidgetLib(string guid)
    {
    }

    /// <summary>
    /// The setting's value, or an empty string when the widget has none and no default.
    /// </summary>
    public string Get(string name)
    {
        if (_settings == null)
        {
            _settings = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
            HttpRequest request = HttpContext.Current.Request;
            string formData = request.QueryString["Data"];
            if (formData != null)
            {
                foreach (string item in formData.Split('&'))
                {
                    string[] pair = item.Split('=');
                    string key = HttpUtility.UrlDecode(pair[0]), text = pair.Length > 1 ? HttpUtility.UrlDecode(pair[1]) : "", field;
                    if (key == "rangeType")
                    {
                        if (text == "custom")
                        {
                            _settings["TimeRange"] = "0";
                        }
                    }
                    else if (FormFields.TryGetValue(key, out field))
                    {
                        if (text != "")
                        {
                            _settings[field] = FormValue(field, text);
                        }
                    }
                    else if (key != "")
                    {
                        _settings[key] = text;
                    }
                }
            }
        }
        string value;
        if (_settings.TryGetValue(name, out value))
        {
            return value;
        }
        return HttpContext.Current.Request[name] ?? (Defaults.TryGetValue(name, out value) ? value : "");
    }

    // A ticked box posts "on"; the dates are in the user's date format.
    private static string FormValue(string field, string value)
    {
        System.DateTime date;
        if (!field.EndsWith("Date", System.StringComparison.Ordinal))
        {
            return value == "on" ? "1" : value;
        }
        return System.DateTime.TryParseExact(value, LS.User.Current().DateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date)
            ? date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) : Defaults[field];
    }

    /// <summary>
    /// Forgets the settings read; the next Get reads them again.
    /// </summary>
    public void Disconnect()
    {
        _settings = null;
    }
}
