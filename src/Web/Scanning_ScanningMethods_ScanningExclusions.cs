/*
 * Backs the scanning exclusions page. On each load, ScanningExclusions.Load receives the exclusion
 * table and all nine other public fields by ref, so the page reads whatever values it leaves in
 * them.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data;
using LS.Enums;
using LS.CF;

public partial class Scanning_ScanningMethods_ScanningExclusions : System.Web.UI.Page
{
    public DataTable Exclusions;
    public string Scanserver;
    public string Exclude;
    public string Comments;
    public string Reason;
    public int Type;
    public int Page;
    public int Amount;
    public int Selected;
    /// <summary>
    /// Starts false, and the load call may set it through its ref argument.
    /// </summary>
    public bool AnyUserMadeExclusionExists = false;

    protected void Page_Load(object sender, EventArgs e)
    {
        ScanningExclusions.Load(sender, e, ref this.Scanserver, ref this.Exclusions,
            ref this.Type, ref this.Exclude, ref this.Comments, ref this.Page, ref this.Amount, ref this.Reason, ref this.Selected, ref this.AnyUserMadeExclusionExists);
    }

}
