using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using PrineMex.Config;
using PrineMex.DL.Infrastructure;
using Xunit;

// The tests point the static DB.Instance at their own database stand-in, so they must not run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrineMex.Implementation.Tests
{
    /// <summary>
    /// The schema set-up of an empty database, the stored queries the pages run and the way scan sections store their rows,
    /// on the SQL Server stand-in.
    /// </summary>
    public sealed class DatabaseTests : IDisposable
    {
        private readonly SqlServerStandIn _sql = new SqlServerStandIn();

        public DatabaseTests()
        {
            // The scan configuration the service builds at start; these paths read only whether the database is SQL Server.
            ServiceStarter.ScanConfig = (ScanConfiguration)FormatterServices.GetUninitializedObject(typeof(ScanConfiguration));
            ServiceStarter.ScanConfig.IsSqlServer = true;
        }

        public void Dispose() => _sql.Dispose();

        [Fact]
        public void AnEmptyDatabaseGetsTheWholeSchemaAndItsDataBatchByBatch()
        {
            SchemaUpgrader.RunUpgrade(_sql.Connection);

            Assert.Equal(295, Convert.ToInt32(DB.Instance.ExecuteScalar(_sql.Connection, "SELECT Schemaversion FROM TsysConfig")));
            Assert.True(Convert.ToInt32(DB.Instance.ExecuteScalar(_sql.Connection, "SELECT COUNT(*) FROM tsysAssetTypes")) > 10);
        }

        [Fact]
        public void ASectionKeepsTheRowsScannedAgainDropsThoseGoneAndAddsTheNewOnes()
        {
            var tables = File.ReadAllText(Path.Combine(SqlServerStandIn.Root, "src/PrineMex.Implementation/Resources/tables.sql"));
            DB.Instance.ExecuteNonQuery(_sql.Connection, Regex.Match(tables, @"CREATE TABLE \[dbo\]\.\[tblProcesses\].*?\n\)", RegexOptions.Singleline).Value);

            ScanSectionWriter.Write(DB.Instance, "PROCESS", "tblProcesses", 7, null, new[] { Process("a.exe", "3"), Process("b.exe", "5") }, _sql.Connection);
            var keptId = DB.Instance.ExecuteScalar(_sql.Connection, "SELECT ProcessesID FROM tblProcesses WHERE Caption = 'a.exe'");
            ScanSectionWriter.Write(DB.Instance, "PROCESS", "tblProcesses", 7, null, new[] { Process("a.exe", "3"), Process("c.exe", "1") }, _sql.Connection);

            var rows = DB.Instance.ExecuteDataset(_sql.Connection, "SELECT ProcessesID, AssetID, Caption FROM tblProcesses ORDER BY Caption").Rows.Cast<System.Data.DataRow>().ToList();
            Assert.Equal(new[] { "a.exe", "c.exe" }, rows.Select(r => (string)r["Caption"]));
            Assert.All(rows, r => Assert.Equal(7, Convert.ToInt32(r["AssetID"])));
            Assert.Equal(Convert.ToInt32(keptId), Convert.ToInt32(rows[0]["ProcessesID"]));
        }

        [Fact]
        public void EveryStoredQueryThePagesRunByNameIsThereAndRunsOnTheNewSchema()
        {
            SchemaUpgrader.RunUpgrade(_sql.Connection);
            var queries = DB.Instance.ExecuteDataset(_sql.Connection, "SELECT DBobjName, Query FROM tsysDBobjects").Rows.Cast<System.Data.DataRow>()
                .ToDictionary(r => (string)r["DBobjName"], r => (string)r["Query"], StringComparer.OrdinalIgnoreCase);

            // The names the pages' code and links use; a name that only starts stored names is completed at run time (subdet).
            var used = Directory.EnumerateDirectories(SqlServerStandIn.Root).Where(d => Regex.IsMatch(Path.GetFileName(d), @"^\d{3}_|^site$"))
                .SelectMany(d => Directory.EnumerateFiles(d, "*.*", SearchOption.AllDirectories)).Where(f => !f.Contains("/bin/") && (f.EndsWith(".cs") || f.EndsWith(".aspx")))
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), @"(?:ExecuteObject\(\s*""|det=)([Ww]eb50\w+)").Cast<Match>().Select(m => m.Groups[1].Value))
                .Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            Assert.Empty(used.Where(n => !queries.ContainsKey(n) && !queries.Keys.Any(k => k.StartsWith(n, StringComparison.OrdinalIgnoreCase))));

            var failed = new List<string>();
            foreach (var query in queries)
            {
                var command = _sql.Connection.CreateCommand();
                command.CommandText = query.Value;
                foreach (var name in Regex.Matches(query.Value, @"@\w+").Cast<Match>().Select(m => m.Value).Distinct(StringComparer.OrdinalIgnoreCase))
                {
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = name;
                    parameter.Value = "0";
                    command.Parameters.Add(parameter);
                }
                try
                {
                    command.ExecuteReader().Dispose();
                }
                catch (Exception ex)
                {
                    failed.Add(query.Key + ": " + ex.Message);
                }
            }
            Assert.Empty(failed);
        }

        private static IDictionary<string, object> Process(string caption, string threads)
        {
            return new Dictionary<string, object> { { "Caption", caption }, { "Threadcount", threads }, { "Unknown", "x" } };
        }
    }
}
