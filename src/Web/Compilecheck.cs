/*
 * Delegates every page load entirely to the shared CompileCheck loader.
 */
using LS.WS;

public partial class Compilecheck : System.Web.UI.Page
{
    protected void Page_Load(object sender, System.EventArgs e)
    {
        CompileCheck.Load();
    }
}
