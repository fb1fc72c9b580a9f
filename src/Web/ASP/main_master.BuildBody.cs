/*
 * Creates the body element as a server-side HTML control, places the server form inside it as a
 * child, and hands the writing of its contents to a separate render method.
 */
namespace ASP {
    public partial class main_master : global::main {
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControl__control4() {
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl;
            __ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("body");
            System.Web.UI.HtmlControls.HtmlForm __ctrl1;
            __ctrl1 = this.__BuildControlserverform();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            // With a render delegate set, that method writes the body's contents, including the
            // form, in place of the default child rendering.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control4));
            return __ctrl;
        }
    }
}
