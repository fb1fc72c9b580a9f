using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// The controls of ~/EditTab.aspx that EditTab.cs reads and fills.
/// </summary>
public partial class EditTab
{
    protected HtmlForm form1;
    protected HtmlInputText txtTabs;
    protected HiddenField txtTabID;
    protected Panel globalConfig;
    protected CheckBox isGlobal;
}
