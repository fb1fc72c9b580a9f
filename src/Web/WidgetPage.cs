using System.Web;

/// <summary>
/// Base of the older dashboard widgets (e.g. the time chart): the widget's id, the filter and
/// sizes its settings give, and its height.
/// </summary>
public class WidgetPage : LS.BaseControl, System.Web.SessionState.IRequiresSessionState
{
    protected int Limit;
    protected int Amount;
    protected int Itemsize;

    /// <summary>
    /// The widget's id (query value guid; the tab's control id when not given).
    /// </summary>
    protected string Guid
    {
        get { return Request.QueryString["guid"] ?? TabControlID; }
    }

    /// <summary>
    /// The widget's filter setting.
    /// </summary>
    protected string Filter
    {
        get { return new WidgetLib(Guid).Get("Filter"); }
    }

    /// <summary>
    /// The widget's height setting in pixels, or "auto".
    /// </summary>
    protected string getHeight()
    {
        string height = new WidgetLib(Guid).Get("Height");
        int pixels;
        return int.TryParse(height, out pixels) && pixels > 0 ? pixels.ToString() : "auto";
    }
}
