using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using LS.WS.Exclude;

namespace LS.WS
{
    /// <summary>
    /// The asset edit form (query values assetid, and new=1 for a new asset): the lists it
    /// offers (asset states, types, scanning servers, asset groups, the manufacturers and models
    /// already in use) and the asset's own groups. The form posts to itself: the asset is saved
    /// (tblAssets, tblAssetCustom, its groups and picture) and its page shown. The asset import saves
    /// each line of its file the same way.
    /// </summary>
    public static class EditAsset
    {
        public static void Load(object sender, EventArgs e, ref DataTable groups, ref DataTable statelist, ref DataTable allGroups, ref DataTable assetTypes,
            ref DataTable scanservers, ref int asid, ref List<string> manufacturers, ref List<string> models)
        {
            HttpRequest request = HttpContext.Current.Request;
            if (request["new"] != "1")
            {
                asid = int.Parse(request["assetid"]);
            }
            if (request.HttpMethod == "POST")
            {
                HttpContext.Current.Response.Redirect(General.PathPrefix() + "asset.aspx?AssetID=" + Save(request.Form, asid));
            }
            if (request["new"] != "1")
            {
                groups = DB.ExecuteDataset(@"SELECT tblAssetGroups.AssetGroupID AS assetgroupid, tblAssetGroups.AssetGroup AS assetgroup
FROM tblAssetGroupLink INNER JOIN tblAssetGroups ON tblAssetGroups.AssetGroupID = tblAssetGroupLink.AssetGroupID
WHERE tblAssetGroupLink.AssetID = @assetId AND tblAssetGroups.Dynamic = 0 ORDER BY tblAssetGroups.AssetGroup", DB.NewDBParameter("@assetId", asid));
            }
            statelist = DB.ExecuteDataset("SELECT State AS state, Statename AS statename FROM tblState ORDER BY Statename");
            allGroups = DB.ExecuteDataset("SELECT AssetGroupID AS assetgroupid, AssetGroup AS assetgroup FROM tblAssetGroups WHERE Dynamic = 0 ORDER BY AssetGroup");
            assetTypes = DB.ExecuteDataset("SELECT AssetType AS assettype, AssetTypename AS assettypename FROM tsysAssetTypes ORDER BY AssetTypename");
            scanservers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
            manufacturers = DB.ExecuteDataset("SELECT DISTINCT Manufacturer FROM tblAssetCustom WHERE Manufacturer IS NOT NULL AND Manufacturer <> '' ORDER BY Manufacturer")
                .Rows.Cast<DataRow>().Select(row => row[0].ToString()).ToList();
            models = DB.ExecuteDataset("SELECT DISTINCT Model FROM tblAssetCustom WHERE Model IS NOT NULL AND Model <> '' ORDER BY Model")
                .Rows.Cast<DataRow>().Select(row => row[0].ToString()).ToList();
        }

        /// <summary>
        /// Stores the posted form on the asset (assetId 0: a new asset, which it returns). Its key
        /// (AssetUnique) follows the form's own rule: domain\name\1 for Windows (type -1), else
        /// the MAC, else ip\1, for a monitor (208) "Mon:" manufacturer ":" serial; an asset with
        /// none of these keeps its key, a new one gets a unique one.
        /// </summary>
        private static int Save(NameValueCollection form, int assetId)
        {
            string type = form["assettype"] ?? "";
            string mac = (form["macaddress"] ?? "").Trim().ToUpperInvariant();
            string unique = AssetUnique(form, type, mac);
            var asset = new List<SqlParameter>
            {
                DB.NewDBParameter("@assetid", assetId), DB.NewDBParameter("@assetunique", unique ?? (assetId == 0 ? Guid.NewGuid().ToString() : null)),
                DB.NewDBParameter("@assetname", form["assetname"]), DB.NewDBParameter("@assettype", type), DB.NewDBParameter("@domain", form["domain"]),
                DB.NewDBParameter("@ipaddress", form["ipaddress"]), DB.NewDBParameter("@mac", mac == "" ? null : mac), DB.NewDBParameter("@fqdn", form["FQDN"]),
                DB.NewDBParameter("@description", form["description"]), DB.NewDBParameter("@scanserver", form["scanserver"]),
                Flag(form, "assettypelock", "@assettypelock"), Flag(form, "assetnamelock", "@assetnamelock"), Flag(form, "manualmac", "@manualmac"),
                Flag(form, "descriptionlock", "@descriptionlock")
            };
            if (assetId == 0)
            {
                assetId = Convert.ToInt32(DB.ExecuteScalar(@"INSERT INTO tblAssets (AssetUnique, AssetName, Assettype, Domain, IPAddress, mac, fqdn, Description, Scanserver,
AssetTypeLock, AssetNameLock, ManualMAC, Descriptionlock, Firstseen, Lastseen)
VALUES (@assetunique, @assetname, @assettype, @domain, @ipaddress, @mac, @fqdn, @description, @scanserver, @assettypelock, @assetnamelock, @manualmac, @descriptionlock, GETDATE(), GETDATE());
INSERT INTO tblAssetCustom (AssetID) VALUES (SCOPE_IDENTITY());
SELECT CAST(SCOPE_IDENTITY() AS int)", asset.ToArray()), CultureInfo.InvariantCulture);
            }
            else
            {
                DB.ExecuteNonQuery(@"UPDATE tblAssets SET AssetUnique = ISNULL(@assetunique, AssetUnique), AssetName = @assetname, Assettype = @assettype, Domain = @domain,
IPAddress = @ipaddress, mac = @mac, fqdn = @fqdn, Description = @description, Scanserver = @scanserver, AssetTypeLock = @assettypelock,
AssetNameLock = @assetnamelock, ManualMAC = @manualmac, Descriptionlock = @descriptionlock, Lastchanged = GETDATE() WHERE AssetID = @assetid", asset.ToArray());
            }

            var custom = new List<SqlParameter>
            {
                DB.NewDBParameter("@assetid", assetId), DB.NewDBParameter("@state", form["state"]), DB.NewDBParameter("@manufacturer", form["manufacturer"]),
                DB.NewDBParameter("@model", form["model"]), DB.NewDBParameter("@serial", form["serial"]), DB.NewDBParameter("@systemsku", form["systemSKU"]),
                DB.NewDBParameter("@dnsname", form["DNSName"]), DB.NewDBParameter("@comments", form["comments"]), DB.NewDBParameter("@contact", form["contact"]),
                DB.NewDBParameter("@location", form["location"]), DB.NewDBParameter("@building", form["building"]), DB.NewDBParameter("@department", form["department"]),
                DB.NewDBParameter("@branchoffice", form["branchoffice"]), DB.NewDBParameter("@barcode", form["barcode"]), DB.NewDBParameter("@order", form["order"]),
                DB.NewDBParameter("@purchased", AssetActions.ParseDate(form["purchased"])), DB.NewDBParameter("@warranty", AssetActions.ParseDate(form["warranty"])),
                DB.NewDBParameter("@lastpatched", AssetActions.ParseDate(form["lastpatched"])), DB.NewDBParameter("@lastbackup", AssetActions.ParseDate(form["lastbackup"])),
                DB.NewDBParameter("@lastimage", AssetActions.ParseDate(form["lastimage"])),
                Flag(form, "manufacturerlock", "@manufacturerlock"), Flag(form, "modellock", "@modellock"), Flag(form, "SerialnumberLock", "@serialnumberlock"),
                Flag(form, "lockSystemSKU", "@locksystemsku"), Flag(form, "PreventCleanup", "@preventcleanup"), Flag(form, "contactlock", "@contactlock"),
                Flag(form, "locationlock", "@locationlock"), Flag(form, "PurchaseDateLock", "@purchasedatelock"), Flag(form, "WarrantyDateLock", "@warrantydatelock")
            };
            string customFields = "";
            DataTable customNames = DB.ExecuteDataset("SELECT Customname, Type FROM Tsyscustomnames ORDER BY LEN(Customname), Customname");
            for (int i = 1; i <= customNames.Rows.Count; i++)
            {
                customFields += ", Custom" + i + " = @custom" + i;
                custom.Add(DB.NewDBParameter("@custom" + i, CustomValue(form["customfield" + i], customNames.Rows[i - 1]["Type"].ToString())));
            }
            DB.ExecuteNonQuery(@"UPDATE tblAssetCustom SET State = @state, Manufacturer = @manufacturer, Model = @model, Serialnumber = @serial, SystemSKU = @systemsku,
DnsName = ISNULL(@dnsname, DnsName), Comments = @comments, Contact = @contact, Location = @location, Building = @building, Department = @department,
Branchoffice = @branchoffice, BarCode = @barcode, OrderNumber = @order, PurchaseDate = @purchased, Warrantydate = @warranty, LastPatched = @lastpatched,
LastFullbackup = @lastbackup, LastFullimage = @lastimage, ManufacturerLock = @manufacturerlock, modellock = @modellock, serialnumberlock = @serialnumberlock,
LockSystemSKU = @locksystemsku, PreventCleanup = @preventcleanup, ContactLock = @contactlock, LocationLock = @locationlock, PurchaseDateLock = @purchasedatelock,
WarrantyDateLock = @warrantydatelock, Lastchanged = GETDATE()" + customFields + " WHERE AssetID = @assetid", custom.ToArray());

            // The groups added (selected in the asset's groups) and removed (selected in the available groups).
            foreach (string group in form.GetValues("assetgroups") ?? new string[0])
            {
                DB.ExecuteNonQuery("IF NOT EXISTS (SELECT 1 FROM tblAssetGroupLink WHERE AssetID = @assetid AND AssetGroupID = @groupid) INSERT INTO tblAssetGroupLink (AssetID, AssetGroupID) VALUES (@assetid, @groupid)",
                    DB.NewDBParameter("@assetid", assetId), DB.NewDBParameter("@groupid", group));
            }
            foreach (string group in form.GetValues("assetgroupsavailable") ?? new string[0])
            {
                DB.ExecuteNonQuery("DELETE FROM tblAssetGroupLink WHERE AssetID = @assetid AND AssetGroupID = @groupid", DB.NewDBParameter("@assetid", assetId), DB.NewDBParameter("@groupid", group));
            }
            SavePicture(form["tempid"], form["delimg"] == "1", assetId);
            return assetId;
        }

        /// <summary>
        /// The asset's key by the form's rule (see Save); null when none applies.
        /// </summary>
        private static string AssetUnique(NameValueCollection form, string type, string mac)
        {
            if (type == "-1")
            {
                return form["domain"] + "\\" + form["assetname"] + "\\1";
            }
            if (type != "208" && mac != "")
            {
                return mac;
            }
            if (type != "208" && !string.IsNullOrEmpty(form["ipaddress"]))
            {
                return form["ipaddress"] + "\\1";
            }
            if (type == "208" && (form["manufacturer"] ?? "").Length == 3 && !string.IsNullOrEmpty(form["serial"]))
            {
                return "Mon:" + form["manufacturer"] + ":" + form["serial"];
            }
            return null;
        }

        /// <summary>
        /// An imported line (AssetsImport.aspx; the file's first line names the form's fields) saved as a
        /// new asset as the form saves it, after the form's checks: a name and a domain, a known asset
        /// type and state (number or name; no state: the form's first, as its list preselects none) and no
        /// other asset with its key or MAC (checkAssetValidity). ReturnValue: the new asset's id, or on an
        /// error the other asset's.
        /// </summary>
        public static JsReturnObject Import(NameValueCollection form)
        {
            var result = new JsReturnObject { Error = true };
            DataRow type = Find(DB.ExecuteDataset("SELECT AssetType, AssetTypename FROM tsysAssetTypes"), form["assettype"]);
            DataTable states = DB.ExecuteDataset("SELECT State, Statename FROM tblState ORDER BY Statename");
            DataRow state = string.IsNullOrEmpty(form["state"]) ? states.Rows.Cast<DataRow>().FirstOrDefault() : Find(states, form["state"]);
            if (string.IsNullOrEmpty(form["assetname"]) || string.IsNullOrEmpty(form["domain"]))
            {
                result.Emsg = Tr.Do("An asset name and a domain are required.");
            }
            else if (type == null || state == null)
            {
                result.Emsg = Tr.Do(type == null ? "Unknown asset type." : "Unknown state.");
            }
            if (result.Emsg != "")
            {
                return result;
            }
            form["assettype"] = type[0].ToString();
            form["state"] = state[0].ToString();
            string mac = (form["macaddress"] ?? "").Trim().ToUpperInvariant();
            form["assetunique"] = AssetUnique(form, form["assettype"], mac);
            form["mac"] = mac;
            result = AssetActions.CheckAssetValidity(form);
            if (result.Error)
            {
                result.Emsg = Tr.Do(result.ErrorType == "MacExisting" ? "This MAC address is already in use." : "This asset already exists.");
                return result;
            }
            result.ReturnValue = Save(form, 0);
            return result;
        }

        /// <summary>
        /// The row whose number (first column) or name (second) is the value.
        /// </summary>
        private static DataRow Find(DataTable table, string value)
        {
            return table.Rows.Cast<DataRow>().FirstOrDefault(row => value == row[0].ToString() || string.Equals(value, row[1].ToString(), StringComparison.OrdinalIgnoreCase));
        }

        private static SqlParameter Flag(NameValueCollection form, string field, string name)
        {
            return DB.NewDBParameter(name, !string.IsNullOrEmpty(form[field]));
        }

        /// <summary>
        /// A custom field as stored: a date (type 2) as yyyy-MM-dd, a checkbox (type 3) as "yes" or "no".
        /// </summary>
        internal static string CustomValue(string value, string type)
        {
            if (type == "2")
            {
                object date = AssetActions.ParseDate(value);
                return date == null ? null : ((DateTime)date).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            if (type == "3")
            {
                return string.IsNullOrEmpty(value) ? "no" : "yes";
            }
            return value;
        }

        /// <summary>
        /// The picture uploaded while editing (AssetActions imgupload: "(temp)" under the form's
        /// tempid, the asset id or a negative one for a new asset) becomes the asset's; delimg removes it.
        /// </summary>
        internal static void SavePicture(string tempId, bool delete, int assetId)
        {
            string picture = HttpContext.Current.Server.MapPath("~/assetpictures/" + assetId + ".jpg");
            int id;
            string uploaded = int.TryParse(tempId, out id) ? HttpContext.Current.Server.MapPath("~/assetpictures/" + id + "(temp).jpg") : "";
            if (delete || File.Exists(uploaded))
            {
                File.Delete(picture);
            }
            if (!delete && File.Exists(uploaded))
            {
                File.Move(uploaded, picture);
            }
        }

        /// <summary>
        /// A stored date in the user's date format, HTML-encoded for a form field; empty when the
        /// value is empty or no date.
        /// </summary>
        public static string FormatDateTime(string value)
        {
            DateTime date;
            if (string.IsNullOrWhiteSpace(value) || !DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
            {
                return "";
            }
            return HttpUtility.HtmlEncode(date.ToString(User.Current().DateFormat));
        }
    }
}
