/*
 * Page reporting scan progress, queue position and server availability through public fields that
 * a shared loader fills by ref.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using LS;

using LS.WS;

public partial class scanstatus : NoViewStatePage
{

    #region public properties

    public bool Inprogress;
    public int Placeinqueue;
    public bool Serverdown;

    #endregion

    #region Page events

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User u = LS.User.Current();
        // Without a current user, the response is cleared and ended before any role check.
        if (u == null)
        {
            Response.Clear();
            Response.End();
            return;
        }

        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Administrator);
        Scanstatus.Load(sender, e, ref this.Inprogress, ref this.Placeinqueue, ref this.Serverdown);
    }
    #endregion
}
