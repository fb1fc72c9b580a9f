using LS;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class scanning_Credentials_Default : NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // All loading is delegated to CF.Credentials; this page holds no state of its own and
        // keeps no view state.
        CF.Credentials.Load();
    }
}
