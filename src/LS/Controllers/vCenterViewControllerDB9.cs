using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using LS.DAL;
using LS.Enums;
using LS.Models.vCenter;

namespace LS.Controllers
{
    /// <summary>
    /// Builds the tree of vCenter servers, datacenters, clusters, hosts, guests, networks and
    /// datastores from one batch of queries whose result sets come in a fixed order: centers,
    /// datacenters, datacenter clusters, host clusters, datastore clusters, hosts, named hosts,
    /// guests, networks, host datastores, datastore cluster members, datacenter datastores. A
    /// part that is not wanted is sent as "SELECT 0" and gives nothing.
    /// </summary>
    public static class vCenterViewControllerDB9
    {
        public static void GetCenterStructure(string sql, out List<VCenter> centers)
        {
            centers = new List<VCenter>();
            var results = new DataSet();
            using (SqlConnection connection = DataHandler.GetConnection())
            using (var adapter = new SqlDataAdapter(new SqlCommand(sql, connection) { CommandTimeout = DataHandler.GetBigCommandTimeout() }))
            {
                try
                {
                    adapter.Fill(results);
                }
                catch (Exception ex)
                {
                    ErrorLogging.LogToFile(ex, sql);
                    return;
                }
            }
            if (results.Tables.Count < 12)
            {
                return;
            }

            List<DataRow> hostClusters = Rows(results.Tables[3], "esxiclusterid");
            var hosts = new Dictionary<int, VCenterHost>();
            foreach (DataRow row in Rows(results.Tables[5], "esxiid"))
            {
                hosts[row.Value<int>("esxiid")] = new VCenterHost { EsxiId = row.Value<int>("esxiid"), AssetId = row.Value<int>("assetid"), Hostname = row.Value<string>("esxihostname") };
            }
            foreach (DataRow row in Rows(results.Tables[6], "esxiid"))
            {
                VCenterHost host;
                if (hosts.TryGetValue(row.Value<int>("esxiid"), out host) && string.IsNullOrEmpty(host.Hostname))
                {
                    host.Hostname = row.Value<string>("assetname");
                }
            }
            foreach (DataRow row in Rows(results.Tables[7], "esxiid"))
            {
                VCenterHost host;
                if (hosts.TryGetValue(row.Value<int>("esxiid"), out host))
                {
                    host.VirtualMachines.Add(new VirtualMachine { AssetId = row.Value<int>("backupfromassetid"), Name = row.Value<string>("vmname"), Icon = "vmwareguest16.png" });
                }
            }
            foreach (DataRow row in Rows(results.Tables[8], "esxiid"))
            {
                VCenterHost host;
                if (hosts.TryGetValue(row.Value<int>("esxiid"), out host))
                {
                    host.Networks.Add(new VmwareNetwork { Name = row.Value<string>("dvname"), NetworkType = row.Value<vCenterNetworkType>("DvType") });
                }
            }
            foreach (DataRow row in Rows(results.Tables[9], "esxiid"))
            {
                VCenterHost host;
                if (hosts.TryGetValue(row.Value<int>("esxiid"), out host))
                {
                    host.Datastores.Add(new Datastore { Name = row.Value<string>("name") });
                }
            }
            // Hosts by the host cluster they are in.
            Dictionary<int, List<VCenterHost>> hostsByCluster = results.Tables[5].Columns.Contains("esxiclusterid")
                ? Rows(results.Tables[5], "esxiid").GroupBy(row => row.Value<int>("esxiclusterid")).ToDictionary(g => g.Key, g => g.Select(row => hosts[row.Value<int>("esxiid")]).ToList())
                : new Dictionary<int, List<VCenterHost>>();

            foreach (DataRow row in results.Tables[0].Rows)
            {
                var center = new VCenter { VCenterId = row.Value<int>("vcenterid"), AssetId = row.Value<int>("BackupFromAssetID") };
                center.ProductInfo.Name = row.Value<string>("assetname");
                foreach (DataRow datacenterRow in results.Tables[1].Rows.Cast<DataRow>().Where(x => x.Value<int>("vcenterid") == center.VCenterId))
                {
                    var datacenter = new DataCenter { DatacenterID = datacenterRow.Value<int>("datacenterid"), Name = datacenterRow.Value<string>("datacentername") };
                    foreach (DataRow clusterRow in results.Tables[2].Rows.Cast<DataRow>().Where(x => x.Value<int>("datacenterid") == datacenter.DatacenterID))
                    {
                        var cluster = new EsxiCluster { EsxiClusterID = clusterRow.Value<int>("dcclusterid"), Name = clusterRow.Value<string>("dcclustername") };
                        foreach (DataRow hostClusterRow in hostClusters.Where(x => x.Value<int>("dcclusterid") == cluster.EsxiClusterID))
                        {
                            List<VCenterHost> clusterHosts;
                            if (hostsByCluster.TryGetValue(hostClusterRow.Value<int>("esxiclusterid"), out clusterHosts))
                            {
                                cluster.Hosts.AddRange(clusterHosts);
                            }
                        }
                        datacenter.HostClusters.Add(cluster);
                    }
                    foreach (DataRow storeClusterRow in Rows(results.Tables[4], "datastoreclusterid").Where(x => x.Value<int>("datacenterid") == datacenter.DatacenterID))
                    {
                        var storeCluster = new DatastoreCluster { DatastoreClusterID = storeClusterRow.Value<int>("datastoreclusterid"), Name = storeClusterRow.Value<string>("datastoreclustername") };
                        storeCluster.Datastores = results.Tables[10].Rows.Cast<DataRow>()
                            .Where(x => x.Value<int>("datastoreclusterid") == storeCluster.DatastoreClusterID)
                            .Select(x => new Datastore { Name = x.Value<string>("name") }).ToList();
                        datacenter.DatastoreClusters.Add(storeCluster);
                    }
                    datacenter.Datastores = results.Tables[11].Rows.Cast<DataRow>()
                        .Where(x => x.Value<int>("datacenterid") == datacenter.DatacenterID)
                        .Select(x => new Datastore { Name = x.Value<string>("datastorename") }).ToList();
                    center.Datacenters.Add(datacenter);
                }
                centers.Add(center);
            }
        }

        /// <summary>
        /// The rows of a result set that has the given column; none for a part sent as
        /// "SELECT 0".
        /// </summary>
        private static List<DataRow> Rows(DataTable table, string column)
        {
            return table.Columns.Contains(column) ? table.Rows.Cast<DataRow>().ToList() : new List<DataRow>();
        }
    }
}
