using System.Data.SqlClient;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// The user pages' allowed admins: the actions page lists them (by default sorted by domain, or by name) and
    /// deletes one.
    /// No page of the tree adds an allowed admin, so the test stores one as the database would hold it.
    /// </summary>
    [Collection("web console")]
    public class UserPagesTests
    {
        private readonly WebConsole _console;

        public UserPagesTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void AllowedAdminsAreListedAndDeleted()
        {
            using (var connection = new SqlConnection($"Data Source=127.0.0.1,{_console.SqlPort};Initial Catalog=ralvorix;User ID=sa;Password=x"))
            using (var insert = new SqlCommand("INSERT INTO TsysAllowedAdmin (IdDom, Domain, SamAccountName, Name, lastname, Title, Department) VALUES (7, 'CORP', 'jdoe', 'John', 'Doe', 'Engineer', 'IT')", connection))
            {
                connection.Open();
                insert.ExecuteNonQuery();
            }
            const string actions = "/Configuration/UserPages/UserpagesActions.aspx?action=";
            string admins = _console.Get(actions + "getallowedadmins&sort=1");
            Assert.Contains("value='1'", admins);
            Assert.Matches("<td>\\s*CORP\\s*</td>\\s*<td>\\s*John Doe\\s*</td>\\s*<td>\\s*jdoe\\s*</td>\\s*<td>\\s*Engineer\\s*</td>\\s*<td>\\s*IT\\s*</td>", admins);
            Assert.Contains("rel=\"7.00\" class=\"table-action-deletelink deladmin\"", admins);

            _console.Request(actions + "deladmin", "IDdom=7.00", out _, out _);
            Assert.Contains("value='0'", _console.Get(actions + "getallowedadmins&sort=1"));
            Assert.Contains("User actions", _console.Get("/Configuration/UserPages/Default.aspx"));
        }

        [Fact]
        public void AllowedAdminsAreListedInTheDefaultOrderByDomain()
        {
            using (var connection = new SqlConnection($"Data Source=127.0.0.1,{_console.SqlPort};Initial Catalog=ralvorix;User ID=sa;Password=x"))
            using (var insert = new SqlCommand("INSERT INTO TsysAllowedAdmin (IdDom, Domain, SamAccountName, Name, lastname) VALUES (8, 'SALES', 'asmith', 'Ann', 'Smith')", connection))
            {
                connection.Open();
                insert.ExecuteNonQuery();
            }
            const string actions = "/Configuration/UserPages/UserpagesActions.aspx?action=";
            Assert.Matches("<td>\\s*SALES\\s*</td>\\s*<td>\\s*Ann Smith\\s*</td>", _console.Get(actions + "getallowedadmins"));
            _console.Request(actions + "deladmin", "IDdom=8.00", out _, out _);
        }
    }
}
