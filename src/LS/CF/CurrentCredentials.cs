using System;
using System.Data;
using System.Web;

namespace LS.CF
{
    /// <summary>
    /// The scanning credentials (tsysCredentials) filtered by the request's "name" and "type":
    /// the ones made for this installation and the global ones, whether any secret can no
    /// longer be read by the scanning service (KeyHashValid 0), and the count.
    /// </summary>
    public static class CurrentCredentials
    {
        public static void Load(object sender, EventArgs e, ref DataTable credentials, ref DataTable globalcredentials, ref bool hasherror, ref int amount)
        {
            User.Current().CheckRoleRedirect(Enums.Permission.ManageCredentials);
            HttpRequest request = HttpContext.Current.Request;
            int type;
            int.TryParse(request["type"], out type);
            IDbDataParameter[] filter = { DB.NewDBParameter("@name", request["name"] ?? ""), DB.NewDBParameter("@type", type) };
            const string select = "SELECT CredID, Credname, Credtype, Username, KeyHashValid FROM tsysCredentials WHERE Credname LIKE '%' + @name + '%' AND (@type = 0 OR Credtype = @type)";
            credentials = DB.ExecuteDataset(select + " AND ISNULL(IsGlobal, 0) = 0 ORDER BY Credname", filter);
            globalcredentials = DB.ExecuteDataset(select + " AND IsGlobal = 1 ORDER BY Credname",
                DB.NewDBParameter("@name", request["name"] ?? ""), DB.NewDBParameter("@type", type));
            object broken = DB.ExecuteScalar("SELECT COUNT(1) FROM tsysCredentials WHERE KeyHashValid = 0");
            hasherror = broken != null && Convert.ToInt32(broken) > 0;
            amount = credentials.Rows.Count + globalcredentials.Rows.Count;
        }
    }
}
