using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;

/// <summary>
/// Code-behind of the asset group and IP location dialogs: the choices of the dynamic group
/// filters (filter types 1-18 and the custom fields from 19 on, asset types, states, operating
/// systems, domain roles, chassis types), the filters of a group (loadFilters), the filter or
/// IP location being edited, the IP locations and the scanning servers.
/// </summary>
public class configuration_AssetGroups_AssetgroupsActions : NoViewStatePage
{
    protected HtmlForm Form1;
    protected HtmlForm Form2;
    protected TextBox groupname;
    protected HtmlForm importForm;
    protected FileUpload FileText;
    protected HtmlForm ImportRangesAD;
    protected HtmlInputHidden tempSelectedOptions;

    public readonly Dictionary<int, string> FilterTypes = new Dictionary<int, string>
    {
        { 1, "Software name" }, { 2, "Software publisher" }, { 3, "Software version" }, { 4, "Asset name" }, { 5, "Domain" },
        { 6, "IP address" }, { 7, "Asset type" }, { 8, "Operating system" }, { 9, "Manufacturer" }, { 10, "Model" },
        { 11, "Description" }, { 12, "State" }, { 13, "Serial number" }, { 14, "Domain role" }, { 15, "IP location" },
        { 16, "Username" }, { 17, "User domain" }, { 18, "Chassis" }
    };

    public Dictionary<int, string> CustomNames = new Dictionary<int, string>();
    public DataTable CustomFields;
    public DataTable AssetTypes;
    public DataTable States;
    public DataTable Oss;
    public DataTable DomainRoles;
    public DataTable Chassiss;
    public DataTable Filters;
    public DataRow CurrentFilter;
    public DataTable IPLocations;
    public DataRow CurrentIPLocation;
    public DataTable ScanServers;
    public int count;

    /// <summary>
    /// Whether a stored share password can no longer be read by the scanning service.
    /// </summary>
    public bool hasherror;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ModConfigAssetgroups);
        CustomFields = DB.ExecuteDataset("SELECT * FROM Tsyscustomnames ORDER BY Customname");
        for (int i = 0; i < 20; i++)
        {
            int compare = LS.CF.AssetgroupsActions.FirstCustomField + i;
            CustomNames[compare] = LS.CF.AssetgroupsActions.GetCustomName(compare);
        }
        AssetTypes = DB.ExecuteDataset("SELECT AssetType, AssetTypename FROM tsysAssetTypes ORDER BY AssetTypename");
        States = DB.ExecuteDataset("SELECT State, Statename FROM Tstates ORDER BY State");
        Oss = DB.ExecuteDataset("SELECT OScode, OSname FROM tsysOS ORDER BY OSname");
        DomainRoles = DB.ExecuteDataset("SELECT Domainrole, Domainrolename FROM tsysDomainRoles ORDER BY Domainrole");
        Chassiss = DB.ExecuteDataset("SELECT Chassistype, ChassisName FROM tsysChassisTypes ORDER BY ChassisName");
        ScanServers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
        IPLocations = DB.ExecuteDataset("SELECT * FROM tsysIPLocations ORDER BY IPLocation");
        count = IPLocations.Rows.Count;
        object broken = DB.ExecuteScalar("SELECT COUNT(1) FROM tsysIPLocations WHERE ShareKeyHash IS NULL AND SharePassword IS NOT NULL");
        hasherror = broken != null && Convert.ToInt32(broken) > 0;

        int id;
        if (int.TryParse(Request["assetGroupID"], out id))
        {
            Filters = DB.ExecuteDataset("SELECT * FROM tsysAssetGroupFilter WHERE AssetGroupID = @id ORDER BY FilterID", DB.NewDBParameter("@id", id));
        }
        else
        {
            Filters = new DataTable();
        }
        if (Request["action"] == "editFilter" && int.TryParse(Request["id"], out id))
        {
            DataTable filter = DB.ExecuteDataset("SELECT * FROM tsysAssetGroupFilter WHERE FilterID = @id", DB.NewDBParameter("@id", id));
            CurrentFilter = filter.Rows.Count > 0 ? filter.Rows[0] : null;
        }
        if (Request["action"] == "editIPLocation" && int.TryParse(Request["id"], out id))
        {
            DataTable location = DB.ExecuteDataset("SELECT * FROM tsysIPLocations WHERE LocationID = @id", DB.NewDBParameter("@id", id));
            CurrentIPLocation = location.Rows.Count > 0 ? location.Rows[0] : null;
        }
    }
}
