namespace Ralvorix
{
    /// <summary>
    /// A console page that checks, before it loads, that the user may use the web console.
    /// </summary>
    public class RalvorixPage : System.Web.UI.Page
    {
        protected override void OnPreLoad(System.EventArgs e)
        {
            LS.User.Current().CheckUserWebsiteAccess();
            base.OnPreLoad(e);
        }
    }
}
