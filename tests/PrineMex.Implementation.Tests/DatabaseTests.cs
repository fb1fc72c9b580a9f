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
    /// The schema set-up of an empty database and the way scan sections store their rows, on the SQL Server stand-in.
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

        private static IDictionary<string, object> Process(string caption, string threads)
        {
            return new Dictionary<string, object> { { "Caption", caption }, { "Threadcount", threads }, { "Unknown", "x" } };
        }
    }
}
