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
/// IP location being edited, the IP locations and the scanning servers. Its posts (the groups, filters and IP
/// locations the dialogs and tables change) are answered by LS.CF.AssetgroupsActions.Run.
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

    /// <summary>
    /// The filter types of the filter dialog (LS.CF.AssetgroupsActions.FilterTypes).
    /// </summary>
    public readonly Dictionary<int, string> FilterTypes = LS.CF.AssetgroupsActions.FilterTypes;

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
        if (Request.HttpMethod == "POST" && LS.CF.AssetgroupsActions.Answers(Request["action"]))
        {
            string reply = LS.CF.AssetgroupsActions.Run(Context);
            Response.Clear();
            Response.Write(reply);
            Response.End();
            return;
        }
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
        if (Request["action"] == "editFilter" && int.TryParse(Request["filterID"], out id))
        {
            DataTable filter = DB.ExecuteDataset("SELECT * FROM tsysAssetGroupFilter WHERE FilterID = @id", DB.NewDBParameter("@id", id));
            CurrentFilter = filter.Rows.Count > 0 ? filter.Rows[0] : null;
        }
        if (Request["action"] == "editIPLocation")
        {
            // The list's edit link names the location by its range (startIP, endIP).
            DataTable location = DB.ExecuteDataset("SELECT * FROM tsysIPLocations WHERE RTRIM(Realstart) = @start AND RTRIM(Realend) = @end",
                DB.NewDBParameter("@start", (Request["startIP"] ?? "").Trim()), DB.NewDBParameter("@end", (Request["endIP"] ?? "").Trim()));
            CurrentIPLocation = location.Rows.Count > 0 ? location.Rows[0] : null;
        }
    }
}
