using System.Web.UI.HtmlControls;

/// <summary>
/// The controls of the vCenter widget's markup (~/Widgets/vCenterOverview.aspx) that its code
/// uses.
/// </summary>
public partial class Widgets_vCenterOverview
{
    protected HtmlForm WidgetForm;

    // The settings form posts to the widget, which keeps them (its Page_Load reads them as Data).
    protected override void OnLoad(System.EventArgs e)
    {
        LS.Widgets.WidgetSettings.KeepFormData(this);
        base.OnLoad(e);
    }
}
