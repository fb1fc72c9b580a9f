using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.HtmlControls;
using LS;

/// <summary>
/// Code-behind of ~/deployment/DeploymentActions.aspx: the deployment packages (tsysPackages)
/// for the package list (loadPackages) and the package shown (getSteps, id), and the step
/// dialog's data (addStep, editStep with packageID and stepId).
/// </summary>
public class Deployment_DeploymentActions : LS.NoViewStatePage
{
    protected HtmlForm stepFrm;

    public DataTable packages = new DataTable();

    /// <summary>
    /// The package shown (getSteps) or edited, or null.
    /// </summary>
    public DataRow CurrentPackage;

    /// <summary>
    /// The steps of the package, keyed on StepID; the step edited.
    /// </summary>
    public DataTable steps = new DataTable();
    public DataRow CurrentStep;
    public DataTable stepTypes = new DataTable();
    public DataTable ConditionTypes = new DataTable();

    /// <summary>
    /// The names a condition can test, by condition type.
    /// </summary>
    public Dictionary<int, DataTable> ConditionNames = new Dictionary<int, DataTable>
    {
        { 1, new DataTable() }, { 2, new DataTable() }, { 3, new DataTable() }
    };

    public DataTable StepConditions;

    /// <summary>
    /// The operating systems a condition can test (the names of tsysOS).
    /// </summary>
    public List<string> oss = new List<string>();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ModPackagesDeploy);
        packages = DB.ExecuteDataset("SELECT * FROM tsysPackages ORDER BY PackageName");
        string id = Request["id"] ?? Request["packageID"];
        if (!string.IsNullOrEmpty(id))
        {
            DataTable package = DB.ExecuteDataset("SELECT * FROM tsysPackages WHERE PackageID = @id", DB.NewDBParameter("@id", id));
            CurrentPackage = package.Rows.Count == 0 ? null : package.Rows[0];
        }
        foreach (DataRow os in DB.ExecuteDataset("SELECT DISTINCT OSname FROM tsysOS WHERE OSname IS NOT NULL ORDER BY OSname").Rows)
        {
            oss.Add(os["OSname"].ToString());
        }
    }
}
