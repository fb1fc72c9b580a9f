using System;
using System.Data;
using System.Linq;
using LS;
using LS.Controllers.Helpdesk;
using LS.Models.Helpdesk;

/// <summary>
/// Base of the compiled new ticket page (~/helpdesk/NewTicket.aspx?tid=...&amp;uid=...&amp;aid=...):
/// the ticket type the form starts with, the user the ticket is for ("uid") and the asset it is
/// about ("aid").
/// </summary>
public class helpdesk_NewTicket : LS.NoViewStatePage
{
    /// <summary>
    /// The first enabled ticket type in the types' order.
    /// </summary>
    public TicketType InitialTicketType = new TicketType();
    /// <summary>
    /// The helpdesk user of "uid" (htblusers); empty when none is given.
    /// </summary>
    public DataTable foruser = new DataTable();
    /// <summary>
    /// The asset of "aid" with its type icon; empty when none is given.
    /// </summary>
    public DataTable asset = new DataTable();
    /// <summary>
    /// Whether the helpdesk look shows the custom header (hdlook.customheader).
    /// </summary>
    public bool rendercustomheader;

    protected void Page_Load(object sender, EventArgs e)
    {
        InitialTicketType = TicketTypeController.GetClonedCachedTicketTypes().Values.Where(t => t.Enabled).OrderBy(t => t.Position).FirstOrDefault() ?? new TicketType();
        if (!string.IsNullOrEmpty(Request["uid"]))
        {
            foruser = DB.ExecuteDataset("SELECT * FROM htblusers WHERE userid = @userid", DB.NewDBParameter("@userid", Request["uid"]));
        }
        if (!string.IsNullOrEmpty(Request["aid"]))
        {
            asset = DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.Domain, tsysAssetTypes.AssetTypeIcon10 FROM tblAssets
                INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType WHERE tblAssets.AssetID = @assetid", DB.NewDBParameter("@assetid", Request["aid"]));
        }
        DataTable look = Application["hdlook"] as DataTable;
        rendercustomheader = look != null && look.Rows.Count > 0 && Utils.FixDbNull<bool>(look.Rows[0]["customheader"]);
    }
}
