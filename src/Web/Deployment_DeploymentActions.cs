using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using LS;
using LS.WS.Exclude;

/// <summary>
/// Code-behind of ~/deployment/DeploymentActions.aspx: the deployment packages (tsysPackages)
/// for the package list (loadPackages) and the package shown (getSteps, id), and the step
/// dialog's data (addStep, editStep with packageID and stepId). It also stores what the package
/// pages post: a new package (addPackage), a package's settings (editPackageName, the list's
/// packageTbl and CHKpackageTbl, editPackageDescription, editTimeout, editShutdownTime,
/// editShutdownOption, editEnabled, editRescan, editRunMode), its steps (addStep, editStep,
/// changeStepNr) and the default run mode (changeRunMode), and answers the deploy dialogs
/// (IsShutDownPackage, GetPackageRunMode). A package is deleted with its steps and deployment
/// configurations (delPackage) or duplicated with its steps (duplicatePackage); a step is deleted
/// (delStep) after the list asks whether another step goes on with it (isReferenced), and such
/// references become "Next". getsoftwarelist lists the MSI-installed software (name, version) for
/// the MSI uninstaller step.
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
    /// The steps of the package, keyed on PackageStepID (StepType as the type's name); the step
    /// edited (StepType as its number).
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

    public DataTable StepConditions = new DataTable();

    /// <summary>
    /// The operating systems a condition can test (the names of tsysOS).
    /// </summary>
    public List<string> oss = new List<string>();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ModPackagesDeploy);
        string action = Request["action"] ?? "";
        string id = Request.QueryString["id"] ?? Request["packageID"];
        if (Store(action, id))
        {
            Response.End();
            return;
        }

        packages = DB.ExecuteDataset("SELECT * FROM tsysPackages ORDER BY PackageName");
        if (!string.IsNullOrEmpty(id))
        {
            DataTable package = DB.ExecuteDataset("SELECT * FROM tsysPackages WHERE PackageID = @id", DB.NewDBParameter("@id", id));
            CurrentPackage = package.Rows.Count == 0 ? null : package.Rows[0];
        }
        stepTypes = DB.ExecuteDataset("SELECT StepType, StepTypeName FROM tsysPackageStepTypes ORDER BY StepType");
        if (CurrentPackage != null)
        {
            steps = DB.ExecuteDataset(@"SELECT s.PackageStepID, s.StepNr, s.StepName, t.StepTypeName AS StepType, s.OnSuccess, s.OnFailure
FROM tsysPackageSteps s INNER JOIN tsysPackageStepTypes t ON t.StepType = s.StepType WHERE s.PackageID = @id ORDER BY s.StepNr",
                DB.NewDBParameter("@id", CurrentPackage["PackageID"]));
            steps.PrimaryKey = new[] { steps.Columns["PackageStepID"] };
            if (action == "editStep")
            {
                DataTable step = DB.ExecuteDataset("SELECT * FROM tsysPackageSteps WHERE PackageStepID = @step AND PackageID = @id",
                    DB.NewDBParameter("@step", Request["stepId"]), DB.NewDBParameter("@id", CurrentPackage["PackageID"]));
                CurrentStep = step.Rows.Count == 0 ? null : step.Rows[0];
            }
        }
        foreach (DataRow os in DB.ExecuteDataset("SELECT DISTINCT OSname FROM tsysOS WHERE OSname IS NOT NULL ORDER BY OSname").Rows)
        {
            oss.Add(os["OSname"].ToString());
        }
    }

    /// <summary>
    /// Stores or answers what an action posts; false for the actions that render the page.
    /// </summary>
    private bool Store(string action, string id)
    {
        bool posted = Request.HttpMethod == "POST";
        string user = LS.User.Current().UserName;
        var result = new JsReturnObject();
        try
        {
            switch (action)
            {
                case "addPackage":
                    if (!posted)
                    {
                        return false;
                    }
                    object packageId = DB.ExecuteScalarNoErrorHandling(@"INSERT INTO tsysPackages (PackageName, Description, Createdby, Enabled, ShutdownOption, ShutdownTime, Timeout, Rescan, RunMode)
VALUES (@name, @description, @user, 1, @shutdownOption, @shutdownTime, @timeout, @rescan, @runMode); SELECT CAST(SCOPE_IDENTITY() AS int)",
                        DB.NewDBParameter("@name", Request.Form["packageName"]), DB.NewDBParameter("@description", Request.Form["description"]),
                        DB.NewDBParameter("@user", user), DB.NewDBParameter("@shutdownOption", Number("shutdownOption")),
                        DB.NewDBParameter("@shutdownTime", Number("shutdownHour") * 3600 + Number("shutdownMin") * 60 + Number("shutdownSec")),
                        DB.NewDBParameter("@timeout", Number("timeOutHours") * 3600 + Number("timeOutMins") * 60),
                        DB.NewDBParameter("@rescan", Request.Form["rescan"] == "true"), DB.NewDBParameter("@runMode", Number("RunMode")));
                    LS.CF.DeploymentActions.Changed();
                    result.AddedRows.Add(new[] { "True", "", HttpUtility.HtmlEncode(Request.Form["packageName"]), packageId.ToString(), "" });
                    break;
                case "packageTbl":
                case "editPackageName":
                    ChangePackage("PackageName = @value", id, user, Request.Form["value"]);
                    result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(Request.Form["value"]) });
                    break;
                case "CHKpackageTbl":
                case "editEnabled":
                    ChangePackage("Enabled = @value", id, user, Request.Form["enabled"] == "1");
                    break;
                case "editPackageDescription":
                    ChangePackage("Description = @value", id, user, Request.Form["value"]);
                    break;
                case "editTimeout":
                    ChangePackage("Timeout = @value", id, user, Number("hours") * 3600 + Number("mins") * 60);
                    break;
                case "editShutdownTime":
                    ChangePackage("ShutdownTime = @value", id, user, Number("hours") * 3600 + Number("mins") * 60 + Number("secs"));
                    break;
                case "editShutdownOption":
                    ChangePackage("ShutdownOption = @value", id, user, Number("value"));
                    break;
                case "editRescan":
                    ChangePackage("Rescan = @value", id, user, Request.Form["value"] == "true");
                    break;
                case "editRunMode":
                    ChangePackage("RunMode = @value", id, user, Number("value"));
                    break;
                case "addStep":
                case "editStep":
                    if (!posted)
                    {
                        return false;
                    }
                    StoreStep(action == "addStep", id, user, result);
                    break;
                case "changeStepNr":
                    DB.ExecuteNonQuery("UPDATE tsysPackageSteps SET StepNr = @nr WHERE PackageStepID = @step AND PackageID = @id",
                        DB.NewDBParameter("@nr", Number("swapNr")), DB.NewDBParameter("@step", Request.Form["stepID"]), DB.NewDBParameter("@id", id));
                    DB.ExecuteNonQuery("UPDATE tsysPackageSteps SET StepNr = @nr WHERE PackageStepID = @step AND PackageID = @id",
                        DB.NewDBParameter("@nr", Number("stepNr")), DB.NewDBParameter("@step", Request.Form["swapID"]), DB.NewDBParameter("@id", id));
                    Touch(id, user);
                    break;
                case "changeRunMode":
                    DB.ExecuteNonQuery("UPDATE tsysconfig SET deployment_run_mode = @runMode", DB.NewDBParameter("@runMode", Number("runMode")));
                    break;
                case "delPackage":
                    DB.ExecuteScalarNoErrorHandling(@"DELETE FROM tsysPackageScheduleAsset WHERE ScheduleID IN (SELECT PackageScheduleID FROM TsysPackageSchedule WHERE FK_PackageID = @id);
DELETE FROM TsysPackageSchedule WHERE FK_PackageID = @id; DELETE FROM tsysPackageSteps WHERE PackageID = @id; DELETE FROM tsysPackages WHERE PackageID = @id",
                        DB.NewDBParameter("@id", Request.Form["packageID"]));
                    LS.CF.DeploymentActions.Changed();
                    break;
                case "delStep":
                    foreach (DataRow step in DB.ExecuteDataset("SELECT PackageID, StepNr FROM tsysPackageSteps WHERE PackageStepID = @step", DB.NewDBParameter("@step", Request.Form["stepID"])).Rows)
                    {
                        DB.ExecuteScalarNoErrorHandling(@"UPDATE tsysPackageSteps SET OnSuccess = CASE WHEN OnSuccess = @nr THEN -1 ELSE OnSuccess END,
    OnFailure = CASE WHEN OnFailure = @nr THEN -1 ELSE OnFailure END WHERE PackageID = @id; DELETE FROM tsysPackageSteps WHERE PackageStepID = @step",
                            DB.NewDBParameter("@nr", step["StepNr"]), DB.NewDBParameter("@id", step["PackageID"]), DB.NewDBParameter("@step", Request.Form["stepID"]));
                        Touch(step["PackageID"].ToString(), user);
                    }
                    break;
                case "isReferenced":
                    Response.Write(Convert.ToInt32(DB.ExecuteScalar(@"SELECT COUNT(1) FROM tsysPackageSteps o INNER JOIN tsysPackageSteps s ON s.PackageID = o.PackageID AND s.PackageStepID <> o.PackageStepID
WHERE s.PackageStepID = @step AND (o.OnSuccess = s.StepNr OR o.OnFailure = s.StepNr)", DB.NewDBParameter("@step", id))) > 0);
                    return true;
                case "duplicatePackage":
                    object copy = DB.ExecuteScalarNoErrorHandling(@"INSERT INTO tsysPackages (PackageName, Description, Createdby, Enabled, ShutdownOption, ShutdownTime, Timeout, Rescan, RunMode)
SELECT 'Copy of ' + PackageName, Description, @user, Enabled, ShutdownOption, ShutdownTime, Timeout, Rescan, RunMode FROM tsysPackages WHERE PackageID = @id; SELECT CAST(SCOPE_IDENTITY() AS int)",
                        DB.NewDBParameter("@user", user), DB.NewDBParameter("@id", id));
                    DB.ExecuteScalarNoErrorHandling(@"INSERT INTO tsysPackageSteps (PackageID, StepNr, StepName, StepType, Commandline, Path, Parameters, MSIParameters, MSIName, MSIVersion, Exitcodes, OnSuccess, OnFailure, editmode)
SELECT @copy, StepNr, StepName, StepType, Commandline, Path, Parameters, MSIParameters, MSIName, MSIVersion, Exitcodes, OnSuccess, OnFailure, editmode FROM tsysPackageSteps WHERE PackageID = @id ORDER BY StepNr",
                        DB.NewDBParameter("@copy", copy), DB.NewDBParameter("@id", id));
                    LS.CF.DeploymentActions.Changed();
                    foreach (DataRow row in DB.ExecuteDataset("SELECT PackageName, Enabled FROM tsysPackages WHERE PackageID = @copy", DB.NewDBParameter("@copy", copy)).Rows)
                    {
                        result.AddedRows.Add(new[] { row["Enabled"].ToString(), "", HttpUtility.HtmlEncode(row["PackageName"]), copy.ToString(), "" });
                    }
                    break;
                case "getsoftwarelist":
                    var software = DB.ExecuteDataset(@"SELECT DISTINCT u.SoftwareName, COALESCE(s.SoftwareVersion, '') AS SoftwareVersion FROM jlo.Software s INNER JOIN Asset.SoftwareUni u ON u.SoftID = s.SoftID
WHERE s.MSI = 1 AND u.SoftwareName LIKE @name AND COALESCE(s.SoftwareVersion, '') LIKE @version ORDER BY u.SoftwareName, SoftwareVersion",
                        DB.NewDBParameter("@name", "%" + Request["sSearch_0"] + "%"), DB.NewDBParameter("@version", "%" + Request["sSearch_1"] + "%"))
                        .Rows.Cast<DataRow>().Select(r => new[] { HttpUtility.HtmlEncode(r["SoftwareName"]), HttpUtility.HtmlEncode(r["SoftwareVersion"]) }).ToList();
                    Response.ContentType = "application/json";
                    Response.Write(Newtonsoft.Json.JsonConvert.SerializeObject(new
                    {
                        sEcho = Request["sEcho"] ?? "", iTotalRecords = software.Count, iTotalDisplayRecords = software.Count, aaData = software
                    }));
                    return true;
                case "IsShutDownPackage":
                    Response.Write(Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(1) FROM tsysPackages WHERE PackageID = @id AND ShutdownOption > 0", DB.NewDBParameter("@id", id))) > 0);
                    return true;
                case "GetPackageRunMode":
                    Response.Write(DB.ExecuteScalar("SELECT RunMode FROM tsysPackages WHERE PackageID = @id", DB.NewDBParameter("@id", id)));
                    return true;
                default:
                    return false;
            }
        }
        catch (Exception ex)
        {
            result = new JsReturnObject { Error = true, Emsg = HttpUtility.HtmlEncode(ex.Message) };
        }
        Response.Write(result.GetJson());
        return true;
    }

    /// <summary>
    /// Sets one setting of a package and who changed it when.
    /// </summary>
    private static void ChangePackage(string assignment, string id, string user, object value)
    {
        DB.ExecuteScalarNoErrorHandling("UPDATE tsysPackages SET " + assignment + " WHERE PackageID = @id", DB.NewDBParameter("@value", value), DB.NewDBParameter("@id", id));
        Touch(id, user);
    }

    private static void Touch(string id, string user)
    {
        DB.ExecuteScalarNoErrorHandling("UPDATE tsysPackages SET Lastchanged = GETDATE(), Changedby = @user WHERE PackageID = @id",
            DB.NewDBParameter("@user", user), DB.NewDBParameter("@id", id));
        LS.CF.DeploymentActions.Changed();
    }

    /// <summary>
    /// A new step goes after the package's last one. Each kind of step posts its own fields: the
    /// file or process (path, processName) with its parameters (parameters, the kill options
    /// forceParam and childKillParam, the MSI options), the product of an MSI uninstaller
    /// (MSIName, MSIVersion) and the command line it amounts to (command, editMode when typed).
    /// </summary>
    private void StoreStep(bool adding, string id, string user, JsReturnObject result)
    {
        var form = Request.Form;
        string path = form["path"] ?? form["processName"];
        string parameters = form["forceParam"] != null || form["childKillParam"] != null
            ? (form["forceParam"] + " " + form["childKillParam"]).Trim() : form["parameters"];
        string msiParameters = form["msiOperation"] == null ? null : (form["msiOperation"] + " " + form["msiQuiet"] + " " + form["msiNoRestart"]).Trim();
        IDbDataParameter[] values =
        {
            DB.NewDBParameter("@id", id), DB.NewDBParameter("@step", Request["stepId"]), DB.NewDBParameter("@name", form["stepName"]),
            DB.NewDBParameter("@type", Number("type")), DB.NewDBParameter("@command", form["command"]), DB.NewDBParameter("@path", path),
            DB.NewDBParameter("@parameters", parameters), DB.NewDBParameter("@msiParameters", msiParameters),
            DB.NewDBParameter("@msiName", form["MSIName"]), DB.NewDBParameter("@msiVersion", form["MSIVersion"]),
            DB.NewDBParameter("@exitcodes", form["succesCodes"]), DB.NewDBParameter("@onSuccess", form["success"] == null ? -1 : Number("success")),
            DB.NewDBParameter("@onFailure", form["fail"] == null ? -1 : Number("fail")), DB.NewDBParameter("@editmode", form["editMode"] == "on")
        };
        object stepId;
        if (adding)
        {
            stepId = DB.ExecuteScalarNoErrorHandling(@"INSERT INTO tsysPackageSteps (PackageID, StepNr, StepName, StepType, Commandline, Path, Parameters, MSIParameters, MSIName, MSIVersion, Exitcodes, OnSuccess, OnFailure, editmode)
SELECT @id, COALESCE(MAX(StepNr), 0) + 1, @name, @type, @command, @path, @parameters, @msiParameters, @msiName, @msiVersion, @exitcodes, @onSuccess, @onFailure, @editmode
FROM tsysPackageSteps WHERE PackageID = @id; SELECT CAST(SCOPE_IDENTITY() AS int)", values);
        }
        else
        {
            DB.ExecuteScalarNoErrorHandling(@"UPDATE tsysPackageSteps SET StepName = @name, StepType = @type, Commandline = @command, Path = @path, Parameters = @parameters,
    MSIParameters = @msiParameters, MSIName = @msiName, MSIVersion = @msiVersion, Exitcodes = @exitcodes, OnSuccess = @onSuccess, OnFailure = @onFailure, editmode = @editmode
WHERE PackageStepID = @step AND PackageID = @id", values);
            stepId = Request["stepId"];
        }
        Touch(id, user);
        DataTable stored = DB.ExecuteDataset(@"SELECT s.StepNr, s.PackageStepID, s.StepName, t.StepTypeName FROM tsysPackageSteps s
INNER JOIN tsysPackageStepTypes t ON t.StepType = s.StepType WHERE s.PackageStepID = @step", DB.NewDBParameter("@step", stepId));
        foreach (DataRow step in stored.Rows)
        {
            result.AddedRows.Add(new[]
            {
                step["StepNr"].ToString(), step["PackageStepID"].ToString(), HttpUtility.HtmlEncode(step["StepName"]), step["StepTypeName"].ToString(),
                HttpUtility.HtmlEncode(form["success"]), HttpUtility.HtmlEncode(form["fail"]), "", ""
            });
        }
    }

    private int Number(string field)
    {
        int value;
        return int.TryParse(Request.Form[field], out value) ? value : 0;
    }
}
