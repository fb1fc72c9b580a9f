public partial class Widgets_Unresolved {

    protected global::System.Web.UI.HtmlControls.HtmlForm WidgetForm;

    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox initial;

    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox resolved;

    protected global::System.Web.UI.HtmlControls.HtmlInputText slawidgetheight;

    protected global::System.Web.UI.WebControls.Button save;
}
