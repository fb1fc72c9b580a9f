using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web.UI.HtmlControls;
using LS.DAL;
using LS.Models.Citrix;

namespace LS.Widgets
{
    /// <summary>
    /// The Citrix XenServer widget: the scanned pools with their hosts and the hosts' guests,
    /// storages, networks, virtual disk images and templates, and the hosts of no pool. The
    /// settings choose what is shown, whether the tree starts expanded and its height ("auto"
    /// or pixels). Tables are the scanning service's (the EF maps of the Citrix entities; names
    /// the service hides are the decoder's markers).
    /// </summary>
    public static class CitrixOverview
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref List<CitrixPool> Pools, ref List<CitrixHost> HostsWithNoPool, ref bool Showhosts,
            ref bool Showguests, ref bool Showstorages, ref bool Shownetworks, ref bool Showvdi, ref bool Showtemplates, ref bool DefaultExpanded, ref string Height)
        {
            var page = (BaseControl)WidgetForm.Page;
            WidgetForm.Action = page.FormAction;
            WidgetSettings settings = WidgetSettings.ForRequest();
            if (page.IsPostBack)
            {
                foreach (string name in new[] { "showhosts", "showguests", "showstorages", "shownetworks", "showvdi", "showtemplates", "defaultexpanded" })
                {
                    settings.Set(name, page.Request.Form[name] != null);
                }
                string height = (page.Request.Form["citrixheight"] ?? "auto").Trim();
                int pixels;
                settings.Set("height", int.TryParse(height, out pixels) && pixels > 0 ? pixels.ToString(CultureInfo.InvariantCulture) : "auto");
                settings.Save();
            }
            Showhosts = settings.GetBool("showhosts", true);
            Showguests = settings.GetBool("showguests", true);
            Showstorages = settings.GetBool("showstorages", false);
            Shownetworks = settings.GetBool("shownetworks", false);
            Showvdi = settings.GetBool("showvdi", false);
            Showtemplates = settings.GetBool("showtemplates", false);
            DefaultExpanded = settings.GetBool("defaultexpanded", false);
            Height = settings.Get("height", "auto");

            List<CitrixHost> hosts = DB.ExecuteDataset("SELECT HostId, PoolId, AssetId, Name FROM dbo._CitrixHosts ORDER BY Name").Rows.Cast<DataRow>()
                .Select(r => new CitrixHost { HostId = r.Value<int>("HostId"), PoolId = r.Value<int?>("PoolId"), AssetId = r.Value<int>("AssetId"), Name = r.Value<string>("Name") ?? "" }).ToList();
            if (Showguests)
            {
                foreach (DataRow row in DB.ExecuteDataset(@"SELECT g.HostInstanceId, g.AssetId, g.Name, ISNULL(tsysAssetTypes.AssetTypeIcon16, 'XENServer_Guest16.png') AS Icon
FROM assetbasicinfo.CitrixGuests g LEFT OUTER JOIN tblAssets ON tblAssets.AssetID = g.AssetId LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
ORDER BY g.Name").Rows)
                {
                    CitrixHost host = hosts.FirstOrDefault(h => h.HostId == row.Value<int?>("HostInstanceId"));
                    if (host != null)
                    {
                        host.Guests.Add(new CitrixGuest { AssetId = row.Value<int>("AssetId"), HostId = host.HostId, Name = row.Value<string>("Name") ?? "", Icon = row.Value<string>("Icon") });
                    }
                }
            }

            Pools = DB.ExecuteDataset("SELECT PoolID, AssetID, Name FROM citrix.Pool ORDER BY Name").Rows.Cast<DataRow>()
                .Select(r => new CitrixPool { PoolId = r.Value<int>("PoolID"), AssetId = r.Value<int>("AssetID"), Name = r.Value<string>("Name") ?? "" }).ToList();
            foreach (CitrixPool pool in Pools)
            {
                int poolId = pool.PoolId;
                pool.Hosts = Showhosts ? hosts.Where(h => h.PoolId == poolId).ToList() : new List<CitrixHost>();
                List<int> hostIds = hosts.Where(h => h.PoolId == poolId).Select(h => h.HostId).ToList();
                if (Showstorages || Showvdi)
                {
                    List<CitrixStorage> storages = DB.ExecuteDataset("SELECT [_544655812] AS StorageId, [_544607637] AS HostId, [_544606302] AS Name, [_544656729] AS Shared FROM [_544606364].[_544656845] ORDER BY [_544606302]").Rows.Cast<DataRow>()
                        .Select(r => new CitrixStorage { StorageId = r.Value<int>("StorageId"), HostId = ToInt(r["HostId"]), Name = r.Value<string>("Name") ?? "", Shared = ToBool(r["Shared"]) })
                        .Where(s => hostIds.Contains(s.HostId)).ToList();
                    if (Showstorages)
                    {
                        pool.Storages = storages;
                    }
                    if (Showvdi && storages.Count > 0)
                    {
                        List<int> storageIds = storages.Select(s => s.StorageId).ToList();
                        pool.VirtualDiskImages = DB.ExecuteDataset("SELECT id, storageId, name FROM scanning.CitrixVirtualDiskImage ORDER BY name").Rows.Cast<DataRow>()
                            .Where(r => storageIds.Contains(r.Value<int>("storageId")))
                            .Select(r => new CitrixVirtualDiskImage { DiskImageId = r.Value<int>("id"), Name = r.Value<string>("name") ?? "" }).ToList();
                    }
                }
                if (Shownetworks)
                {
                    pool.Networks = DB.ExecuteDataset(@"SELECT DISTINCT n.network_id, n.name FROM dbo.citrix_networks n
INNER JOIN citrix_physical_interfaces_networks l ON l.CitrixNetwork_NetworkId = n.network_id
INNER JOIN dbo.CitrixPhysicalInterface i ON i.InterfaceId = l.CitrixPhysicalInterface_InterfaceId
WHERE i.PoolId = @poolId ORDER BY n.name", DB.NewDBParameter("@poolId", poolId)).Rows.Cast<DataRow>()
                        .Select(r => new CitrixNetwork { NetworkId = r.Value<int>("network_id"), Name = r.Value<string>("name") ?? "" }).ToList();
                }
                if (Showtemplates)
                {
                    pool.Templates = DB.ExecuteDataset("SELECT [_544656532] AS TemplateId, [_544617617] AS PoolId, [_544606302] AS Name FROM [_544606364].[_544656764] ORDER BY [_544606302]").Rows.Cast<DataRow>()
                        .Where(r => ToInt(r["PoolId"]) == poolId)
                        .Select(r => new CitrixTemplate { TemplateId = r.Value<int>("TemplateId"), Name = r.Value<string>("Name") ?? "" }).ToList();
                }
            }
            List<int> poolIds = Pools.Select(p => p.PoolId).ToList();
            HostsWithNoPool = Showhosts ? hosts.Where(h => !h.PoolId.HasValue || !poolIds.Contains(h.PoolId.Value)).ToList() : new List<CitrixHost>();
        }

        private static int ToInt(object value)
        {
            int number;
            return value != null && value != DBNull.Value && int.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), out number) ? number : 0;
        }

        private static bool ToBool(object value)
        {
            string text = value == null || value == DBNull.Value ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
            return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
