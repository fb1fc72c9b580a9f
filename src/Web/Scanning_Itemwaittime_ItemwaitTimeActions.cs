using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Web.Profile;
using LS.Enums;
using System.Web.Script.Serialization;
using LS.Exceptions;
using LS.Model;

public partial class Scanning_Itemwaittime_ItemwaitTimeActions : LS.NoViewStatePage
{
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            // This code resolves an issue that will  
            // arise if you move to using code paths  
            // based on asynchronous pages.  
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The admin check runs before the action handler, so saves from the list page need the
        // same role.
        LS.User.Current().CheckRoleRedirect(Permission.Admin);

        // The jQuery posts from the checkbox handler and from MakeEditable on the list page both
        // land here.
        LS.CF.ItemwaitTimeActions.Load(sender, e);
    }
}
