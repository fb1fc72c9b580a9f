/*
 * Gives the Upgrade page typed accessors that cast the current context's profile to DefaultProfile
 * and its application object to global_asax; a different runtime type throws InvalidCastException.
 */
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Newtonsoft.Json;


public partial class Upgrade : LS.NoViewStatePage
{
    #region web form
    protected new DefaultProfile Profile
    {
        get { return (DefaultProfile)this.Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
    #endregion
}
