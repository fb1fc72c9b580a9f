using System;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// The deployment pages as their scripts post to them: packages with their steps, package shares, schedules with
    /// their configurations, "deploy now" on an asset and the asset's deployment log. Assets, groups and IP locations
    /// are put in the database, as their own pages would.
    /// </summary>
    [Collection("web console")]
    public class DeploymentTests
    {
        private readonly WebConsole _console;

        public DeploymentTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void APackageWithItsStepsIsStoredEditedAndShownBack()
        {
            string package = Added("/deployment/DeploymentActions.aspx?action=addPackage",
                "__VIEWSTATE=&packageName=7-Zip&description=Archiver&timeOutMins=15&timeOutHours=0&RunMode=-1")[3];
            string step = Added("/deployment/DeploymentActions.aspx?action=addStep&id=" + package,
                "__VIEWSTATE=&type=1&stepName=Install&path=%7BPackageShare%7D%5C7z.exe&parameters=%2FS&succesCodes=0&success=-1&fail=-3")[1];
            Added("/deployment/DeploymentActions.aspx?action=editStep&id=" + package + "&stepId=" + step,
                "__VIEWSTATE=&type=1&stepName=Install+7-Zip&path=%7BPackageShare%7D%5C7z2301.exe&parameters=%2FS&succesCodes=0&success=-1&fail=-3");
            Post("/deployment/DeploymentActions.aspx?action=editTimeout&id=" + package, "mins=30&hours=1");

            string details = _console.Get("/deployment/DeploymentActions.aspx?action=getSteps&id=" + package);
            Assert.Contains("<td axis=\"name\">Install 7-Zip</td>", details);
            Assert.Contains("class=\"leftColumn lock\">Installer</td>", details);
            Assert.Contains("id=\"timeoutHourSpn\" name=\"timeOutHours\" min=\"0\" max=\"47\" value=\"1\"", details);
            Assert.Contains("{PackageShare}\\7z2301.exe</textarea>", _console.Get("/deployment/DeploymentActions.aspx?action=editStep&id=" + package + "&stepId=" + step));
        }

        [Fact]
        public void TheDefaultShareAndAnIPLocationsShareAreStoredAndEachDialogShowsItsOwn()
        {
            Added("/deployment/PackageShareActions.aspx?action=editshare", "__VIEWSTATE=&share=%5C%5Cfiles%5Cdeploy&name=corp%5Creader&password=x");
            int location = Convert.ToInt32(Sql("INSERT INTO IPLocations (StartIP, EndIP, IPLocation, realstart, realend) VALUES (1, 2, 'Branch', '0.0.0.1', '0.0.0.2'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            Added("/deployment/PackageShareActions.aspx?action=editShareLocation&locationId=" + location, "__VIEWSTATE=&sharePackage=%5C%5Cbranch%5Cdeploy&shareUsername=corp%5Cbranch&sharePassword=y");

            Assert.Contains("<label id=\"shareLbl\">\\\\files\\deploy</label>", _console.Get("/deployment/packageshares.aspx"));
            Assert.Contains("value=\"\\\\branch\\deploy\"", _console.Get("/deployment/PackageShareActions.aspx?action=editShareLocation&locationId=" + location));
        }

        [Fact]
        public void AScheduleAndAConfigurationDeployingOnAGroupAreStoredAndListed()
        {
            string package = Added("/deployment/DeploymentActions.aspx?action=addPackage", "__VIEWSTATE=&packageName=Firefox&timeOutMins=15&timeOutHours=0&RunMode=1")[3];
            Sql("INSERT INTO tblAssetGroups (AssetGroup, AssetGroupID, Dynamic) VALUES ('Laptops', 71, 0)");
            string schedule = Added("/deployment/ScheduleActions.aspx?action=addSchedule",
                "__VIEWSTATE=&name=Weekend&startTime=19%2F12%2F2026+22%3A30%3A00&executionMode=Weekly&WeekExecuteTimes=once&repeatWeekDays=1%2C7")[1];
            Added("/deployment/ScheduleActions.aspx?action=addConfig",
                "__VIEWSTATE=&executionPlan=0&schedule=" + schedule + "&package=" + package + "&assetType=1&assetGroup=71&retry=0&runMode=1");

            string page = _console.Get("/deployment/deploymentschedules.aspx");
            Assert.Contains("<td axis=\"StartTime\" class=\"lock\">19/12/2026 22:30:00</td>", page);
            Assert.Contains("Every Sun, Sat", page);
            Assert.Matches(">Firefox</td>[\\s\\S]*?<span title=\"Laptops\">[\\s\\S]*?>Group</td>\\s*<td axis=\"Schedule\" class=\"lock\">Weekend</td>", page);
        }

        [Fact]
        public void DeployNowOnAnAssetStoresARunNowDeploymentAndTheAssetShowsItsLog()
        {
            string package = Added("/deployment/DeploymentActions.aspx?action=addPackage", "__VIEWSTATE=&packageName=VLC&timeOutMins=15&timeOutHours=0&RunMode=1")[3];
            int asset = Convert.ToInt32(Sql("INSERT INTO tblAssets (AssetName, AssetUnique, Assettype, Scanserver) VALUES ('PC-BOB', 'PC-BOB', -1, 'vm'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            Sql("INSERT INTO tblAssetCustom (AssetID, State) VALUES (" + asset + ", 1)");
            Assert.Contains("class=\"clicklink executeNow\" href=\"#\">Deploy Package", _console.Get("/AssetDeployments.aspx?AssetID=" + asset));

            Added("/deployment/ScheduleActions.aspx?action=addConfig&source=asset&AssetID=" + asset, "__VIEWSTATE=&visible=true&package=" + package + "&assets=" + asset + "&assetType=2&retry=0&runMode=1");
            Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(1) FROM TsysPackageSchedule s INNER JOIN tsysPackageScheduleAsset a ON a.ScheduleID = s.PackageScheduleID " +
                "WHERE s.RunNow = 1 AND s.LinkType = 2 AND s.FK_PackageID = " + package + " AND a.AssetID = " + asset)));

            // A log entry as the deployment scheduler writes it.
            Sql("INSERT INTO tsysPackageLogs (AssetID, PackageID, Success, Errorcode, Errormessage, LastStepID, TypeID, ServerName) VALUES (" + asset + ", " + package + ", 0, -1, 'Deployment canceled.', 0, 3, 'vm')");
            Assert.Matches(">VLC</span></a></td>[\\s\\S]*?<span>Deployment canceled.</span>", _console.Get("/AssetDeployments.aspx?AssetID=" + asset));
        }

        [Fact]
        public void APackageIsDuplicatedAStepOthersReferToIsFlaggedAndDeletedAndThePackageDeleted()
        {
            string package = Added("/deployment/DeploymentActions.aspx?action=addPackage", "__VIEWSTATE=&packageName=Office&timeOutMins=15&timeOutHours=0&RunMode=1")[3];
            string first = Added("/deployment/DeploymentActions.aspx?action=addStep&id=" + package, "__VIEWSTATE=&type=1&stepName=Setup&path=setup.exe&succesCodes=0&success=2&fail=-3")[1];
            string second = Added("/deployment/DeploymentActions.aspx?action=addStep&id=" + package, "__VIEWSTATE=&type=1&stepName=Update&path=update.exe&succesCodes=0&success=-1&fail=-3")[1];

            string[] copy = Added("/deployment/DeploymentActions.aspx?action=duplicatePackage&packageid=" + package, "packageName=Office&packageID=" + package + "&originalvalue=&chksm=1&action=PUSHpackageTbl");
            Assert.Equal("Copy of Office", copy[2]);
            Assert.Matches("<td axis=\"name\">Setup</td>[\\s\\S]*?nr=\"2\"[\\s\\S]*?<td axis=\"name\">Update</td>", _console.Get("/deployment/DeploymentActions.aspx?action=getSteps&id=" + copy[3]));

            // The step list asks before it deletes a step that another step goes on with; its references become "Next".
            Assert.Equal("True", Post("/deployment/DeploymentActions.aspx?action=isReferenced&id=" + second, ""));
            Assert.Equal("False", Post("/deployment/DeploymentActions.aspx?action=isReferenced&id=" + first, ""));
            Post("/deployment/DeploymentActions.aspx", "nr=2&stepID=" + second + "&name=Update&type=Installer&originalvalue=&row_id=" + second + "&chksm=1&action=delStep");
            string steps = _console.Get("/deployment/DeploymentActions.aspx?action=getSteps&id=" + package);
            Assert.DoesNotContain("<td axis=\"name\">Update</td>", steps);
            Assert.Matches("<td axis=\"name\">Setup</td>[\\s\\S]*?<td axis=\"succes\" nr=\"-1\"", steps);

            Post("/deployment/DeploymentActions.aspx", "packageName=Office&packageID=" + package + "&originalvalue=&row_id=" + package + "&chksm=1&action=delPackage");
            string list = _console.Get("/deployment/default.aspx");
            Assert.DoesNotContain("axis=\"packageID\">" + package + "</td>", list);
            Assert.Contains("axis=\"packageID\">" + copy[3] + "</td>", list);

            // The MSI uninstaller step's software list: what the scans found installed by MSI.
            int asset = Convert.ToInt32(Sql("INSERT INTO tblAssets (AssetName, AssetUnique, Assettype, Scanserver) VALUES ('PC-MSI', 'PC-MSI', -1, 'vm'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            int soft = Convert.ToInt32(Sql("INSERT INTO Asset.SoftwareUni (SoftwareName, SoftwarePublisher, Approved, OSType) VALUES ('Visio Viewer', 'Contoso', 0, 1); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            Sql("INSERT INTO jlo.Software (AssetID, SoftID, SoftwareVersion, Lastchanged, MSI) VALUES (" + asset + ", " + soft + ", '16.0', GETDATE(), 1)");
            Assert.Contains("[\"Visio Viewer\",\"16.0\"]", _console.Get("/deployment/DeploymentActions.aspx?action=getsoftwarelist&sEcho=1&sSearch_0=Visio&sSearch_1="));
        }

        [Fact]
        public void TheAssetPickerFeedsASelectionDeploymentAndSchedulesAreRenamedAndDeletedWithTheirConfigurations()
        {
            string package = Added("/deployment/DeploymentActions.aspx?action=addPackage", "__VIEWSTATE=&packageName=Chrome&timeOutMins=15&timeOutHours=0&RunMode=1")[3];
            int ann = Convert.ToInt32(Sql("INSERT INTO tblAssets (AssetName, AssetUnique, Assettype, Scanserver) VALUES ('PICK-ANN', 'PICK-ANN', -1, 'vm'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            int bob = Convert.ToInt32(Sql("INSERT INTO tblAssets (AssetName, AssetUnique, Assettype, Scanserver) VALUES ('PICK-BOB', 'PICK-BOB', -1, 'vm'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            Sql("INSERT INTO tblAssets (AssetName, AssetUnique, Assettype, Scanserver) VALUES ('PICK-SWITCH', 'PICK-SWITCH', 6, 'vm')");
            Assert.Contains("action=getassetslist&assettype=-1", _console.Get("/deployment/ScheduleActions.aspx?action=addassets&selectedAssets&assettype=-1"));
            string picker = _console.Get("/deployment/ScheduleActions.aspx?action=getassetslist&assettype=-1&sEcho=3&iDisplayStart=0&iDisplayLength=80&sSearch=PICK");
            Assert.Contains("\"iTotalDisplayRecords\":2", picker);
            Assert.Contains("\"1\":\"PICK-ANN\",\"DT_RowId\":\"asset_" + ann + "\"", picker);
            Assert.Contains("\"1\":\"PICK-BOB\",\"DT_RowId\":\"asset_" + bob + "\"", picker);

            string schedule = Added("/deployment/ScheduleActions.aspx?action=addSchedule", "__VIEWSTATE=&name=Friday&startTime=18%2F12%2F2026+20%3A00%3A00&executionMode=Once")[1];
            Added("/deployment/ScheduleActions.aspx?action=addConfig", "__VIEWSTATE=&executionPlan=0&schedule=" + schedule + "&package=" + package + "&assetType=2&assets=" + ann + "%2C" + bob + "&retry=0&runMode=1");
            string other = Added("/deployment/ScheduleActions.aspx?action=addConfig", "__VIEWSTATE=&executionPlan=0&schedule=" + schedule + "&package=" + package + "&assetType=2&assets=" + ann + "&retry=0&runMode=1")[2];
            Sql("UPDATE tsysupdate SET Deployments = '2001-01-01'");
            Assert.Contains("[[\"Friday night\"]]", Post("/deployment/ScheduleActions.aspx", "value=Friday+night&id=&ScheduleID=" + schedule + "&originalvalue=Friday&chksm=1&action=scheduleTbl"));
            Assert.True(Convert.ToDateTime(Sql("SELECT Deployments FROM tsysupdate")).Year > 2001);
            Assert.Matches("<span title=\"PICK-ANN, PICK-BOB\">[\\s\\S]*?>Selection</td>\\s*<td axis=\"Schedule\" class=\"lock\">Friday night</td>", _console.Get("/deployment/deploymentschedules.aspx"));

            Post("/deployment/ScheduleActions.aspx", "PackageID=" + package + "&Package=Chrome&ID=" + other + "&originalvalue=&chksm=1&action=delConfig");
            Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(1) FROM TsysPackageSchedule WHERE ScheduleID = " + schedule)));
            Assert.Contains("\"ErrorType\":\"Cascade\",\"Action\":\"delScheduleCascade\"", Post("/deployment/ScheduleActions.aspx", "Name=Friday+night&ScheduleID=" + schedule + "&originalvalue=&chksm=1&action=delSchedule"));
            Post("/deployment/ScheduleActions.aspx", "action=delScheduleCascade&id=" + schedule);
            Assert.DoesNotContain("Friday night", _console.Get("/deployment/deploymentschedules.aspx"));
            Assert.Equal(0, Convert.ToInt32(Sql("SELECT COUNT(1) FROM tsysPackageScheduleAsset WHERE AssetID IN (" + ann + ", " + bob + ")")));
        }

        private string[] Added(string path, string form)
        {
            string json = Post(path, form);
            Assert.Contains("\"Error\":false", json);
            Match row = Regex.Match(json, "\"AddedRows\":\\[\\[(.*?)\\]");
            return Regex.Matches(row.Groups[1].Value, "\"((?:[^\"\\\\]|\\\\.)*)\"").Cast<Match>().Select(cell => cell.Groups[1].Value).ToArray();
        }

        private string Post(string path, string form)
        {
            string body = _console.Request(path, form, out HttpStatusCode status, out _);
            Assert.True(status == HttpStatusCode.OK, path + " answered " + status + ": " + body);
            return body;
        }

        private object Sql(string sql)
        {
            using (var connection = new SqlConnection($"Data Source=127.0.0.1,{_console.SqlPort};Initial Catalog=ralvorix;User ID=sa;Password=x"))
            using (var command = new SqlCommand(sql, connection))
            {
                connection.Open();
                return command.ExecuteScalar();
            }
        }
    }
}
