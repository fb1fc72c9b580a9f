using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace LS.CF
{
    /// <summary>
    /// The credential dialogs: the credentials to choose from, one credential's details, and
    /// the scanning servers the dialogs offer; a posted "delcred" removes a credential and its
    /// mappings.
    /// </summary>
    public static class Credentialsactions
    {
        /// <summary>
        /// The credentials to choose from, of the request's credential type ("type") if given.
        /// </summary>
        public static DataTable SelectLoad(object sender, EventArgs e)
        {
            int type;
            int.TryParse(HttpContext.Current.Request["type"], out type);
            return DB.ExecuteDataset("SELECT CredID, Credname, Credtype FROM tsysCredentials WHERE @type = 0 OR Credtype = @type ORDER BY Credname", DB.NewDBParameter("@type", type));
        }

        public static DataTable Loadcreddetails(int id)
        {
            return DB.ExecuteDataset("SELECT * FROM tsysCredentials WHERE CredID = @id", DB.NewDBParameter("@id", id));
        }

        /// <summary>
        /// The scanning servers and the ones that can scan Office 365 (the scanning service runs
        /// as a 64-bit process on each of them).
        /// </summary>
        public static void Load(object sender, EventArgs e, out DataTable scanServers, out List<string> servers64Bit)
        {
            scanServers = DB.ExecuteDataset("SELECT * FROM tsysASServers ORDER BY Servername");
            servers64Bit = scanServers.Rows.Cast<DataRow>().Select(r => r["Servername"].ToString()).ToList();
            var page = sender as Page;
            HttpRequest request = HttpContext.Current.Request;
            int id;
            if (page != null && page.IsPostBack && request["action"] == "delcred" && int.TryParse(request["id"], out id))
            {
                General.ValidateCsrf();
                DB.ExecuteNonQuery("DELETE FROM tsysCredentialSettings WHERE CredentialID = @id", DB.NewDBParameter("@id", id));
                DB.ExecuteNonQuery("DELETE FROM tsysCredentials WHERE CredID = @id", DB.NewDBParameter("@id", id));
            }
        }
    }
}
