using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.Script.Serialization;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS.Controllers;
using LS.Enums;
using LS.Models;
using LS.Models.vCenter;

public partial class Widgets_vCenterOverview : Page
{
    public bool Showhosts { get; set; }
    public bool Showguests { get; set; }
    public bool Shownetworks { get; set; }
    public bool Showstorages { get; set; }
    public string TabControlID { get; set; }
    public string MetaViewType { get; set; }
    public string Height { get; set; }
    public List<VCenter> Centers { get; set; }
    public bool DefaultExpanded { get; set; }

    protected void Page_Load(object sender, EventArgs e)
	{
        // The license comes from the cache and gates the whole widget; without feature access only
        // the error page is produced and no query runs.
        var license = (LS.License)LS.Controllers.CacheController.GetFromCache(CacheItem.License);
        if (!license.HasAccessToFeatures())
        {
            // Server.Execute runs FeatureError.aspx and writes its output into this response,
            // passing the vCenter feature's numeric value in the query string.
            Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.vCenter);
        }
        else
        {
            // The Data query value carries the widget settings as '&'-joined key=value pairs; when
            // it is absent nothing below runs and Centers stays null.
            string FormData = Request.QueryString["Data"];
            if (FormData != null)
            {
                foreach (string item in FormData.Split('&'))
                {
                    // Keys match by substring, not equality, so any key containing "showhosts"
                    // counts, and the show flags are set by the key's presence whatever its value,
                    // so "showhosts=off" still turns hosts on.
                    if (item.Split('=')[0].Contains("showhosts"))
                    {
                        Showhosts = true;
                    }
                    if (item.Split('=')[0].Contains("showguests"))
                    {
                        Showguests = true;
                    }
                    if (item.Split('=')[0].Contains("shownetworks"))
                    {
                        Shownetworks = true;
                    }
                    if (item.Split('=')[0].Contains("showstorages"))
                    {
                        Showstorages = true;
                    }
                    if (item.Split('=')[0].Contains("tabcontrolid"))
                    {
                        // The text after the first '=' becomes the value, e.g. "tabcontrolid=tab3"
                        // sets TabControlID to "tab3".
                        TabControlID = item.Split('=')[1];
                    }
                    if (item.Split('=')[0].Contains("metaviewtype"))
                    {
                        MetaViewType = item.Split('=')[1];
                    }
                    if (item.Split('=')[0].Contains("vcenterheight"))
                    {
                        Height = item.Split('=')[1];
                    }
                    if (item.Split('=')[0].Contains("defaultexpanded"))
                    {
                        // The comparison is case-insensitive through ToLower, so
                        // "defaultexpanded=ON" gives true and any other value gives false.
                        DefaultExpanded = item.Split('=')[1].ToLower() == "on";
                    }
                }
                // The metaview resolved from the requested type supplies the form's metatabid
                // attribute, and its Identifier then replaces MetaViewType with the resolved
                // value.
                var metaview = MetaViews.getMetaView(MetaViewType);
                WidgetForm.Attributes.Add("metatabid", metaview.Tab);
                MetaViewType = metaview.Identifier;
                // These local flags copy Showhosts and Showstorages and decide which optional
                // result sets the batch query fills.
                bool ShowStorageTabData = false;
                bool ShowHostsTabData = false;
                if (Showhosts)
                {
                    ShowHostsTabData = true;
                }
                if (Showstorages)
                {
                    ShowStorageTabData = true;
                }
                // Each statement in the batch ends with ";\r\n", giving twelve statements in a
                // fixed order; a hidden section appends "SELECT 0" in its slot, so the count and
                // positions stay the same whichever tabs are shown.
                string CenterSQL = "SELECT vcenterid, alvcenters.BackupFromAssetID, assetname FROM alvcenters INNER JOIN tblassets ON alvcenters.backupfromassetid = tblassets.assetid WHERE siteid > 0 ";

                CenterSQL += " ORDER BY assetname;\r\n";
                CenterSQL += "SELECT datacenterid, vcenterid, datacentername FROM alvdatacenters WHERE siteid > 0 AND vcenterid <> 0 ORDER BY datacentername;\r\n";
                CenterSQL += "SELECT dcclusterid, dcclustername, alvdcclusters.datacenterid, vcenterid FROM alvdcclusters JOIN alvdatacenters ON alvdatacenters.datacenterid = alvdcclusters.datacenterid WHERE alvdcclusters.siteid > 0 AND vcenterid <> 0 ORDER BY dcclustername;\r\n";
                // ESXi cluster rows are fetched only when hosts are shown, so a hosts-off widget
                // skips this table.
                if(ShowHostsTabData)
                    CenterSQL += "SELECT esxiclusterid, esxiclustername, dcclusterid FROM alvesxiclusters WHERE siteid > 0 ORDER BY esxiclustername;\r\n";
                else
                    CenterSQL += "SELECT 0;\r\n";
                // Datastore cluster rows depend on the storages flag alone, unlike the
                // host-related sets.
                if (ShowStorageTabData)
                    CenterSQL += "SELECT datastoreclusterid, datastoreclustername, vcenterid, datacenterid FROM alvdatastoreclusters WHERE siteid > 0 AND vcenterid <> 0 ORDER BY datastoreclustername;\r\n";
                else
                    CenterSQL += "SELECT 0;\r\n";
                // DISTINCT collapses duplicate host rows the join can produce, ordered by host
                // name.
                CenterSQL += "SELECT DISTINCT tblassets.assetid, esxiid, esxihostname, esxiclusterid FROM tblassets JOIN alvesxihosts ON alvesxihosts.backupfromassetid = tblassets.assetid WHERE siteid > 0 ";

                CenterSQL += " ORDER BY esxihostname;\r\n";
                // Joining tblhardware keeps only hosts whose asset has a hardware row, ordered by
                // asset name instead of host name.
                CenterSQL += "SELECT assetname, tblassets.assetid, esxiid, esxiclusterid FROM tblassets JOIN alvesxihosts ON alvesxihosts.backupfromassetid = tblassets.assetid JOIN tblhardware ON tblassets.assetid = tblhardware.assetid WHERE siteid > 0 ORDER BY assetname;\r\n";
                // Virtual machine names per host are fetched only when hosts are shown.
                if (ShowHostsTabData)
                    CenterSQL += "SELECT vmname, alvvms.backupfromassetid, esxiid FROM alvvms JOIN tblassets ON alvvms.backupfromassetid = tblassets.assetid WHERE siteid > 0 ORDER BY vmname;\r\n";
                else
                    CenterSQL += "SELECT 0;\r\n";
                if (ShowHostsTabData)
                {
                    // DISTINCT is needed because the join through alvesxihostvms can repeat an
                    // alvdvs row for several host matches.
                    CenterSQL += "SELECT DISTINCT dvname, alvdvs.backupfromassetid, alvesxihostvms.esxiid, DvType FROM alvdvs JOIN alvesxihostvms ON alvdvs.backupfromassetid = alvesxihostvms.backupfromassetid WHERE siteid > 0 ";
                    CenterSQL += " ORDER BY dvname;\r\n";
                }
                else
                    CenterSQL += "SELECT 0;\r\n";
                if (ShowHostsTabData)
                {
                    // Per-host storage names come from tblstorage matched on logicalid, again only
                    // when hosts are shown.
                    CenterSQL += "SELECT DISTINCT tblstorage.name, alvesxistorages.backupfromassetid, alvesxistorages.esxiid FROM tblstorage JOIN alvesxistorages ON alvesxistorages.logicalid = tblstorage.storageid WHERE siteid > 0 ";
                    CenterSQL += " ORDER BY tblstorage.name;\r\n";
                }
                else
                    CenterSQL += "SELECT 0;\r\n";
                // Datastores that belong to a datastore cluster are linked through
                // alvdatastoreclusterdatastores on logicalid.
                CenterSQL += "SELECT DISTINCT tblstorage.name, alvdatastores.backupfromassetid, alvdatastoreclusterdatastores.datastoreclusterid FROM tblstorage JOIN alvdatastores ON alvdatastores.logicalid = tblstorage.storageid JOIN alvdatastoreclusterdatastores ON alvdatastoreclusterdatastores.logicalid = alvdatastores.logicalid WHERE siteid > 0 ";

                // The column is backtick-quoted here while the other ORDER BY clauses use bare
                // names.
                CenterSQL += " ORDER BY `name`;\r\n";
                CenterSQL += "SELECT DISTINCT datastorename, alvdatastores.backupfromassetid, alvdatastores.datacenterid FROM alvdatastores WHERE siteid > 0 ";

                // The final statement has no trailing newline, which closes the batch.
                CenterSQL += " ORDER BY datastorename;";

                List<VCenter> centers;
                // GetCenterStructure receives the whole batch and returns the built VCenter list
                // through its out parameter, which the page then keeps in Centers.
                vCenterViewControllerDB9.GetCenterStructure(CenterSQL, out centers);
                Centers = centers;
            }
        }
	}
}
