/*
 * Stores a user-details control's state as auto-properties: an edit-mode flag, a directory user
 * and a local user, the username and domain, a custom-image flag, a table of logon computers and
 * an asset controller.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing.Imaging;
using GARTATRO.Models.ActiveDirectory;
using GARTATRO.Controllers;
using GARTATRO;

public partial class User_General : LsUserControl
{
    public bool Editing { get; set; }
    public AdUser AdUserGeneral { get; set; }
    public LocalUser LocalUser { get; set; }
    public string Username { get; set; }
    public string Userdomain { get; set; }
    public bool HasCustomImage { get; set; }
    public DataTable LogonComputers { get; set; }
    /// <summary>
    /// This part of the class gives no default, so this property stays null until it is assigned.
    /// </summary>
    public AssetController AssetController { get; set; }
}
