using System;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// The asset list's and asset pages' actions of AssetActions.aspx, posted as their scripts post them: the pickers, Add
    /// Relations, Mass Edit and the editing mode of the list; the location map; the rest of the asset page (mass edit info,
    /// QR document type, warranty refresh, switch ports, scanned OIDs), read back where the console or the service reads them.
    /// </summary>
    [Collection("web console")]
    public class AssetActionsTests
    {
        private const string Boundary = "----assetactions";
        private readonly WebConsole _console;

        public AssetActionsTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void ListRelatesAssetsAndUsersMassEditsAndEditsInline()
        {
            string a = Add("rel-a", "RELDOM", "-1"), b = Add("rel-b", "RELDOM", "-1"), c = Import("rel-c", "RELDOM");
            string type = Regex.Match(Post("/configuration/RelationalMapping/RelationalMappingActions.aspx?action=addrelationtype", "__VIEWSTATE=&name=Backs+up&reversename=Backed+up+by" +
                "&icon10=network10.png&icon16=network16.png&__RequestVerificationToken=" + Token(_console.Get("/configuration/RelationalMapping/Default.aspx"))), "\"Backed up by\",\"(\\d+)\"").Groups[1].Value;
            Assert.Contains("<option value=\"" + type + "\">Backs up</option>", _console.Get("/AssetActions.aspx?action=addrelation&isLoad=true"));

            // The Select asset picker: its list (the head's filters s0-s8, state 1 preselected) and its Ok.
            string picker = _console.Get("/AssetActions.aspx?action=getassets&type=relation&typeexclusion=&top=100&page=1&s0=rel-&s1=RELDOM&s2=&s3=1&s4=&s5=&s6=&s7=&s8=&orderby=2");
            Assert.Contains("\"Emsg\":\"3\"", picker);
            Assert.Contains("[\"" + c + "\",\"\",\"rel-c\",\"RELDOM\",\"Windows\",\"Active\"", picker);
            Assert.StartsWith("[\"" + b + "\",\"rel-b\",", Post("/AssetActions.aspx?action=selectasset&append=1&type=relation", "__VIEWSTATE=&addingassets=" + b + "&chksm=1"));
            Assert.Equal("ok", Post("/AssetActions.aspx?action=addrelation", Relation(type, "1", b, "", a, c)));
            Assert.Contains("asset.aspx?assetid=" + b + "\"", Relations(a));
            Assert.Contains("Backs up", Relations(a));
            string related = Relations(b);
            Assert.Contains("asset.aspx?assetid=" + a + "\"", related);
            Assert.Contains("asset.aspx?assetid=" + c + "\"", related);
            Assert.Contains("Backed up by", related);

            // The Select user picker: its list and Ok; the user's relation shows on the user's hover card.
            Sql("INSERT INTO tblADusers (Username, Userdomain, Displayname, OU) VALUES ('reluser', 'RELDOM', 'Rel User', 'OU=Rel,DC=example')");
            Assert.Contains("[\"reluser\",\"Rel User\",\"RELDOM\",", _console.Get("/AssetActions.aspx?action=showusers&username=rel&page=1&display=250&dom=RELDOM&type="));
            Assert.Equal("[\"1\",\"reluser\",\"Rel User\",\"RELDOM\"]", Post("/AssetActions.aspx?action=selectuser&append=1&relations=1",
                "__VIEWSTATE=&displayUsersSelect=250&userSelect=reluser%7C%7C%7CRELDOM%7C%7C%7C%7C%7C&selectedType=1&chksm=1").Trim());
            Assert.Equal("ok", Post("/AssetActions.aspx?action=addrelation", Relation(type, "2", "reluser|||RELDOM", "1", c)));
            Assert.Contains(">rel-c</a>", _console.Get("/hoverasset.aspx?comp=u||RELDOM||reluser"));

            // Mass Edit: the state and a named custom field, checked first, on two assets.
            Sql("UPDATE Tsyscustomnames SET Displayname = 'Rack' WHERE Customname = 'Custom20'");
            string dialog = _console.Get("/AssetActions.aspx?action=assetfieldschange&isLoad=true");
            Assert.Contains("data-type=\"state\" data-info=\"\" value=\"State\">", dialog);
            Assert.Contains("value=\"Custom20\">Rack</option>", dialog);
            const string fields = "__VIEWSTATE=&fieldSelect=State&xxState=2&fieldSelect=Custom20&xxCustom20=R12&chksm=1";
            Assert.Contains("\"Error\":false", Post("/AssetActions.aspx?action=testfieldschange", fields + "&assets={\"" + a + "\":\"a\",\"" + b + "\":\"b\"}"));
            Assert.Contains("[\"State\",\"Non-active\",\"\",\"\"],[\"Custom20\",\"R12\",\"\",\"\"]",
                Post("/AssetActions.aspx?action=assetfieldschange", fields + "&ChangeField(s)={\"" + a + "\":\"a\",\"" + b + "\":\"b\"}"));

            // The editing mode: a cell of the state and of the custom field.
            Assert.Contains("\"Error\":false", Post("/AssetActions.aspx?action=editcustomfield", "data=" + Uri.EscapeDataString("{\"data\":\"1\",\"field\":\"State\",\"type\":\"state\",\"assetid\":\"" + a + "\"}")));
            Assert.Contains("\"Error\":false", Post("/AssetActions.aspx?action=editcustomfield", "data=" + Uri.EscapeDataString("{\"data\":\"R14\",\"field\":\"Custom20\",\"type\":0,\"assetid\":\"" + c + "\"}")));
            string list = List("RELDOM");
            Assert.Equal(new[] { "Active", "R12" }, Cells(list, a, 12, 51));
            Assert.Equal(new[] { "Non-active", "R12" }, Cells(list, b, 12, 51));
            Assert.Equal(new[] { "Active", "R14" }, Cells(list, c, 12, 51));
        }

        [Fact]
        public void LocationIsMadePinnedMovedAndDeleted()
        {
            string a = Add("loc-a", "LOCDOM", "-1"), b = Add("loc-b", "LOCDOM", "-1");
            Assert.Contains(">loc-a</a>", _console.Get("/Map.aspx?new=1&aid=" + a));
            Assert.Contains("\"AddedRows\":[[\"" + b + "\",\"loc-b\",", Post("/AssetActions.aspx?action=selectasset&multiple=1&type=location", "__VIEWSTATE=&addingassets=" + b + "&chksm=1"));

            // Map.aspx's Save location for a new one (a negative id): the location, its pins and their places.
            string saved = Post("/AssetActions.aspx?action=savemap&assetid=-4711", "Relations={\"-1\":\"15;25\",\"-2\":\"35;45\"}&delete=[\"\"]&description=Second+floor" +
                "&location=Floor+3&relationsadd=-1|" + a + ";-2|" + b);
            string location = Regex.Match(saved, "\"AddedRows\":\\[\\[\"(\\d+)\"\\]\\]").Groups[1].Value;
            string map = _console.Get("/Map.aspx?AssetID=" + location);
            Assert.Contains("Second floor", map);
            string pinA = Regex.Match(map, "data-left=\"15\" data-top=\"25\" [^>]* data-relation=\"(\\d+)\" title=\"loc-a\"").Groups[1].Value;
            string pinB = Regex.Match(map, "data-left=\"35\" data-top=\"45\" [^>]* data-relation=\"(\\d+)\" title=\"loc-b\"").Groups[1].Value;
            Assert.NotEqual("", pinA);
            Assert.NotEqual("", pinB);
            Assert.DoesNotContain("\"loc-a\"", _console.Get("/ReportJson.aspx?det=web50nolocation"));

            // The location tab's Save: one pin moved, the other removed.
            Assert.Contains("\"Error\":false", Post("/AssetActions.aspx?action=savemap2&assetid=" + location, "Relations={\"" + pinA + "\":\"115;125\"}&delete=[\"" + pinB + "\"]&relationsadd="));
            string tab = _console.Get("/location.aspx?AssetID=" + a);
            Assert.Contains("data-left=\"115\" data-top=\"125\"", tab);
            Assert.DoesNotContain("loc-b", tab);
            Assert.Contains("\"loc-b\"", _console.Get("/ReportJson.aspx?det=web50nolocation"));

            // Delete location: gone from the locations to place an asset at, its assets placed nowhere.
            Assert.Contains("<option value=\"" + location + "\">Floor 3</option>", _console.Get("/AssetActions.aspx?action=addtolocation&assetid=" + b + "&isLoad=true"));
            Post("/AssetActions.aspx?action=deletemap&assetid=" + location, "");
            Assert.DoesNotContain("Floor 3", _console.Get("/AssetActions.aspx?action=addtolocation&assetid=" + b + "&isLoad=true"));
            Assert.Contains("\"loc-a\"", _console.Get("/ReportJson.aspx?det=web50nolocation"));
            // The deleted location's map: no asset any more.
            Assert.Contains("Missing asset ID.", _console.Get("/Map.aspx?AssetID=" + location));
        }

        [Fact]
        public void AssetPageActionsReachWhatReadsThem()
        {
            // Mass edit info's "Do not show this in the future".
            Assert.Contains("action=masseditinfo", _console.Get("/Assets.aspx?edit=1"));
            Post("/AssetActions.aspx?action=masseditinfo", "__VIEWSTATE=&seenit=on&chksm=1");
            Assert.DoesNotContain("action=masseditinfo", _console.Get("/Assets.aspx?edit=1"));

            // QR codes: the document type chosen goes into the dialog, from there to the sheet.
            string page = Add("page-1", "PAGEDOM", "-1");
            Assert.Contains("<option value=\"8x2\">8 x 2</option>", _console.Get("/AssetActions.aspx?action=labeldocs&current=5x3&orientation=1&col=000000&isLoad=true"));
            string document = Post("/AssetActions.aspx?action=labeldocs&current=5x3&orientation=1&col=000000", "__VIEWSTATE=&LabelDocSelect=8x2&chksm=1");
            Assert.Equal("8x2", document);
            Assert.Contains(",\"8x2\",", Post("/AssetActions.aspx?action=qrcodes", "__VIEWSTATE=&hostname=http%3A%2F%2Fconsole%2F&typeselect=2&papertype=1&orientation=2&ToAppend=" +
                document + "&url=on&color=000000&Ok=[" + page + "]"));
            Assert.StartsWith("%PDF", _console.Get("/QRCodes.aspx?type=2&orientation=2&document=8x2&color=000000&papertype=1&url=1&textalign=0&titleposition=0"));

            // Refresh Warranty queues the asset for the service's warranty scan, which stops at its licence check.
            Assert.Equal("{\"error\":false}", Post("/AssetActions.aspx?action=rescanwarranty&id=" + page, "").Trim());
            Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM TsysWarrantyQueue WHERE AssetId = '" + page + "'")));
            Assert.Contains("Warranty scanning: no license", _console.ServiceLog);

            // A switch with a port and the devices the SNMP scan saw on it (Online) and no longer saw.
            string sw = Add("sw-page", "PAGEDOM", "6");
            Sql("INSERT INTO tblSNMPInfo (Assetid, IfIndex, IfDescription) VALUES (" + sw + ", 3, 'Gi0/3')");
            Sql("INSERT INTO tblSNMPAssetMac (Assetid, IfIndex, AssetMacaddress, LastSeen, Online) VALUES (" + sw + ", 3, '00:11:22:33:44:01', GETDATE(), 1), (" + sw + ", 3, '00:11:22:33:44:02', DATEADD(day, -3, GETDATE()), 0)");
            Assert.Contains("action=removeDisconnected&assetid=" + sw, _console.Get("/asset.aspx?AssetID=" + sw));
            Post("/AssetActions.aspx?action=removeDisconnected&assetid=" + sw, "");
            Assert.Equal("00:11:22:33:44:01", Sql("SELECT AssetMacaddress FROM tblSNMPAssetMac WHERE Assetid = " + sw));
            Assert.Equal(1, Convert.ToInt32(Sql("SELECT COUNT(*) FROM tblSNMPAssetMac WHERE Assetid = " + sw)));
            Assert.Contains("\"AddedRows\":[[\"Uplink\"]]", Post("/AssetActions.aspx?action=editportname&assetid=" + sw, "ports={\"3\":\"Uplink\"}"));
            Assert.Equal("Uplink", Sql("SELECT PortName FROM tblSNMPInfo WHERE Assetid = " + sw + " AND IfIndex = 3"));

            // The custom OID values the service stored for the switch: the Scanned OIDs tab.
            object target = Sql("INSERT INTO OidTarget (TargetType, Enabled, Description, DeleteOnRescan, AssetId) VALUES (1, 1, 'Inlet', 0, " + sw + "); SELECT CAST(SCOPE_IDENTITY() AS int)");
            Sql("INSERT INTO OidKey (TargetId, Label, [Key]) VALUES (" + target + ", 'Inlet temperature', '1.3.6.1.4.1.9.9.13.1.3.1.3.1')");
            Sql("INSERT INTO OidData (AssetId, TargetId, Label, [Key], Data) VALUES (" + sw + ", " + target + ", 'Inlet temperature', '1.3.6.1.4.1.9.9.13.1.3.1.3.1', '27')");
            Assert.Matches("assetOIDs\\.aspx\\?AssetID=" + sw + "\"[^>]*>\\s*Scanned OIDs&nbsp;\\(1\\)", _console.Get("/asset.aspx?AssetID=" + sw));
            Assert.Matches("<td class=\"lef\">Inlet temperature</td>\\s*<td class=\"lef\">1.3.6.1.4.1.9.9.13.1.3.1.3.1</td>\\s*<td class=\"lef\">27</td>", _console.Get("/assetOIDs.aspx?AssetID=" + sw));
        }

        [Fact]
        public void SelectUserPagesTheLocalUsers()
        {
            Add("lu-a", "LUDOM1", "-1");
            Add("lu-b", "LUDOM2", "-1");
            // The Select user dialog's local users (domain and last user of the assets), one a page: page 2 holds the second.
            Assert.Matches("^\\[\"\\d+\",\\[\"[^\"]*\",\"[^\"]*\"\\]\\]", _console.Get("/AssetActions.aspx?action=getlocalusers&username=&page=2&display=1"));
        }

        // Add Relations' form: relation type, dates, the picked asset (assetOrUser 1) or user (2), the checked assets.
        private static string Relation(string type, string assetOrUser, string data, string userType, params string[] assets)
        {
            return "__VIEWSTATE=&typeSelect=" + type + "&startdate=&enddate=&comments=&assetOrUser=" + assetOrUser + "&assetOrUserData=" + Uri.EscapeDataString(data) +
                "&assetUserRelationType=" + userType + "&chksm=1&AddRelation(s)={" + string.Join(",", assets.Select(id => "\"" + id + "\":\"x\"")) + "}";
        }

        private string Relations(string asset)
        {
            return _console.Get("/Asset/Relations/ShowRelations.aspx?AssetID=" + asset);
        }

        // The asset list's rows of a domain (its filter s3), as its script asks for them.
        private string List(string domain)
        {
            string query = "page=1&top=250&order=asc&orderby=1";
            for (int s = 1; s < 56; s++)
            {
                query += "&s" + s + "=" + (s == 3 ? domain : s == 54 ? "-1" : "");
            }
            return _console.Get("/AssetActions.aspx?action=getallassets&" + query);
        }

        private static string[] Cells(string list, string asset, params int[] columns)
        {
            string[] cells = Regex.Match(list, "\\[\"" + asset + "\",(\"[^\\]]*)\\]").Groups[1].Value.Split(new[] { "\",\"" }, StringSplitOptions.None);
            return columns.Select(column => cells[column - 1].Trim('"')).ToArray();
        }

        private string Add(string name, string domain, string type)
        {
            _console.Request("/editasset.aspx?new=1", "__VIEWSTATE=&state=1&assettype=" + type + "&assetname=" + name + "&domain=" + domain + "&serial=S-" + name +
                "&manufacturer=Dell&tempid=-9", out HttpStatusCode status, out string location);
            Assert.Equal(HttpStatusCode.Found, status);
            return Regex.Match(location, "asset\\.aspx\\?AssetID=(\\d+)$").Groups[1].Value;
        }

        // An asset imported from a CSV file on AssetsImport.aspx; its id from the list of its domain.
        private string Import(string name, string domain)
        {
            string file = Regex.Match(_console.Get("/AssetsImport.aspx"), "<input name=\"([^\"]*)\" id=\"[^\"]*\" type=\"file\"").Groups[1].Value;
            Multipart(Part(file + "\"; filename=\"assets.csv", "assetname,domain,assettype\r\n" + name + "," + domain + ",-1\r\n"));
            Assert.Contains("1 assets imported.", Multipart(Part(file + "\"; filename=\"", "") + Part("import", "Import")));
            return Regex.Match(List(domain), "\\[\"(\\d+)\",\"[^\"]*\",\"" + name + "\"").Groups[1].Value;
        }

        private static string Part(string name, string value)
        {
            return "--" + Boundary + "\r\nContent-Disposition: form-data; name=\"" + name + "\"\r\n\r\n" + value + "\r\n";
        }

        private string Multipart(string parts)
        {
            return _console.Request("/AssetsImport.aspx", Part("__VIEWSTATE", "") + parts + "--" + Boundary + "--\r\n", out _, out _, "multipart/form-data; boundary=" + Boundary);
        }

        private string Post(string path, string form)
        {
            string body = _console.Request(path, form, out HttpStatusCode status, out _);
            Assert.True(status == HttpStatusCode.OK, path + " answered " + status + ": " + body);
            return body;
        }

        private static string Token(string page)
        {
            return Uri.EscapeDataString(Regex.Match(page, "name=\"__RequestVerificationToken\" value=\"([^\"]*)\"").Groups[1].Value);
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
