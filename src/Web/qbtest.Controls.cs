using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ActiveQueryBuilder.Web.WebForms;

/// <summary>
/// The controls of ~/Report/editreport.aspx (the compiled page builds them; qbtest.cs
/// binds them to the report's query builder).
/// </summary>
public partial class qbtest
{
    protected HtmlMeta master_xuaCompatibleMeta;
    protected PlaceHolder PlaceHolderHead;
    protected PlaceHolder PlaceHolder1;
    protected QueryBuilderControl QueryBuilderControl1;
    protected ObjectTreeView ObjectTreeView1;
    protected SubQueryNavigationBar SubQueryNavigationBar1;
    protected Canvas Canvas1;
    protected StatusBar StatusBar1;
    protected Grid Grid1;
    protected SqlEditor SqlEditor1;
    protected HtmlForm sqlEditorFrm;
}
