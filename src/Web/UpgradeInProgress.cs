/*
 * Reports the database schema version and which server is updating it. With no action or action
 * "schema", it fills the public fields CurrentSchema and ServerCurrentlyUpdating, setting
 * CurrentSchema to -1 when no version row comes back. With action "checkready" it writes a
 * comma-separated status line to the response, and stores a new CredentialEncryption in
 * Application state once everything is ready.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LS;
using LS.Controllers;

public partial class UpgradeInProgress : NoViewStatePage {
    public string ServerCurrentlyUpdating = "";
    public int CurrentSchema = 0;

    protected void Page_Load(object sender, EventArgs e) {
        if (string.IsNullOrEmpty(Request["action"]) || Request["action"].ToLower() == "schema") {
            DataTable tblSV = new DataTable();
            string cachedServerUpdating = "";
            try {
                cachedServerUpdating = (string)CacheController.GetFromCache(LS.Enums.CacheItem.UpdatingFrom);
                tblSV = LS.DB.ExecuteDataset("select schemaversion from tsysconfig");
            } catch (Exception ex) {
                // Stays 0 unless IsSqlServer is true and the error is a SqlException; a missing
                // flag makes the cast throw, and the empty catch ignores that.
                int errnumber = 0;
                try {
                    if ((bool)System.Web.HttpContext.Current.Application["IsSqlServer"]) {
                        if (ex is SqlException) errnumber = ((SqlException)ex).Number;
                    }
                } catch { }
                // Errors with a listed number are rethrown regardless of the cache; other errors
                // are swallowed only when the cache names an updating server.
                if (errnumber == 18456 || errnumber == -1 || errnumber == 25104 || errnumber == 25017 || errnumber == 25046 || errnumber == 4060 || errnumber == 25009 || errnumber == 25118) {
                    throw;
                }
                if (String.IsNullOrEmpty(cachedServerUpdating)) {
                    System.Web.HttpContext.Current.Application["IsSqlServer"] = false;
                    throw;
                }
            }
            // After a swallowed error tblSV is still the empty table, so this goes to the else
            // branch and CurrentSchema becomes -1.
            if (tblSV.Rows.Count > 0 && tblSV.Columns.Contains("schemaversion") && tblSV.Rows[0]["schemaversion"] != null) {
                CurrentSchema = (int)tblSV.Rows[0]["schemaversion"];
                if (CurrentSchema > 133) ServerCurrentlyUpdating = LS.DB.ExecuteScalar("SELECT TOP 1 ServerCurrentlyUpdating FROM tsysconfig").ToString();
            }
            else {
                CurrentSchema = -1;
                return;
            }
        }
        else if (Request["action"].ToLower() == "checkready") {
            bool isSchemaReady = LS.General.SchemaVersionUpToDate(ref CurrentSchema);
            bool isReady = isSchemaReady && LS.General.ServiceReady();
            if (isReady) Application["CredentialEncryption"] = new CredentialEncryption();
            if (CurrentSchema > 133) ServerCurrentlyUpdating = LS.DB.ExecuteScalar("SELECT TOP 1 ServerCurrentlyUpdating FROM tsysconfig").ToString();
            // For example, a current schema at version 140 with the service not ready writes
            // "True,False,140," plus the encoded server name.
            Response.Write(isSchemaReady + "," + isReady + "," + CurrentSchema + "," + System.Web.HttpUtility.HtmlEncode(ServerCurrentlyUpdating));
        }
    }
}
