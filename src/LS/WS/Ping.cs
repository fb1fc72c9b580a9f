using System;
using System.Net.NetworkInformation;
using System.Web;

namespace LS.WS
{
    /// <summary>
    /// ping.aspx?assetid=...: pings the asset's IP address; Status of the JSON reply is 1 when it
    /// answers, 2 when it does not, 0 when the asset has no address.
    /// </summary>
    public static class Ping
    {
        private const int Timeout = 1000;

        public static void Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            object address = DB.ExecuteScalar("SELECT IPAddress FROM tblAssets WHERE AssetID = @assetId", DB.NewDBParameter("@assetId", context.Request["assetid"]));
            int status = 0;
            if (address != null && address != DBNull.Value && address.ToString() != "")
            {
                try
                {
                    using (var ping = new System.Net.NetworkInformation.Ping())
                    {
                        status = ping.Send(address.ToString(), Timeout).Status == IPStatus.Success ? 1 : 2;
                    }
                }
                catch (PingException)
                {
                    status = 2;
                }
            }
            context.Response.ContentType = "application/json";
            context.Response.Write("{\"Status\":" + status + "}");
        }
    }
}
