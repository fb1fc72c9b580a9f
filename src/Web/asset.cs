/*
 * Page class made only of public fields for its markup to read: data tables, a dashboard flag, a
 * counter, a number style, a query string and the license. None of them are filled by the code
 * here.
 */
using System.Data;

using LS;
using LS.Models.Powershell;
using LS.WS;

public partial class asset : LS.NoViewStatePage
{
    /// <summary>
    /// Each table starts empty rather than null, so reading one before it is filled finds no rows.
    /// </summary>
    public DataTable DsEvents = new DataTable();
    public DataTable DsEvents1comp = new DataTable();
    public DataTable DsGroups = new DataTable();
    public DataTable DsHyperVGuest = new DataTable();
    public DataTable DsMacPartition = new DataTable();
    public DataTable DsSSHvolumes = new DataTable();
    public DataTable DsWhichVmwareHost = new DataTable();
    public DataTable DsWarranty = new DataTable();
	public DataTable DsUps = new DataTable();
	public DataTable DsAntivirus = new DataTable();
	public DataTable DsAntivirusSoftware = new DataTable();
    public bool AssetDashboard;
    public int Tel;
    /// <summary>
    /// Without an initializer this holds NumberStyles.None, its zero value.
    /// </summary>
    public System.Globalization.NumberStyles numberStyle;
    public string featureGatingQuerystring;
    public License License;
}
