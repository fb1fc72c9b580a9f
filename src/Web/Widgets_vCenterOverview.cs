using System.Web.UI.HtmlControls;

/// <summary>
/// The controls of the vCenter widget's markup (~/Widgets/vCenterOverview.aspx) that its code
/// uses.
/// </summary>
public partial class Widgets_vCenterOverview
{
    protected HtmlForm WidgetForm;
}
