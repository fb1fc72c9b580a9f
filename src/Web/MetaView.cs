/// <summary>
/// Where a dashboard widget is shown: the dashboard tab (Tab) and the view the widget belongs
/// to (Identifier).
/// </summary>
public class MetaView
{
    public string Tab { get; set; }
    public string Identifier { get; set; }
}
