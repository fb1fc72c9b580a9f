using System.Text.RegularExpressions;
using System.Web;

/// <summary>
/// Resolves a widget's meta view type (its "metaviewtype" setting) to the view it is shown in.
/// </summary>
public static class MetaViews
{
    /// <summary>
    /// The view of the given type in the requested dashboard tab (query value tabid). The
    /// identifier keeps letters, digits, '-' and '_' only (it is written into element ids);
    /// "default" when none is left.
    /// </summary>
    public static MetaView getMetaView(string metaViewType)
    {
        string identifier = Regex.Replace(HttpUtility.UrlDecode(metaViewType ?? ""), "[^A-Za-z0-9_-]", "");
        return new MetaView
        {
            Tab = HttpContext.Current == null ? "" : HttpContext.Current.Request.QueryString["tabid"] ?? "",
            Identifier = identifier == "" ? "default" : identifier
        };
    }
}
