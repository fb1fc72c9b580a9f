using System.Collections.Generic;
using System.Data;

namespace LS.CF
{
    /// <summary>
    /// How long each scanned item waits before it is scanned again (TsysWaittime: CFGname,
    /// CFGCode, Waitdays, -1 is off, trackchanges).
    /// </summary>
    public static class ItemWaittime
    {
        public static void Load(ref DataTable waittime, ref Dictionary<string, string[]> waitinfo)
        {
            waittime = DB.ExecuteDataset("SELECT * FROM TsysWaittime ORDER BY CFGname");
            waitinfo = new Dictionary<string, string[]>();
            bool hasTrackChanges = waittime.Columns.Contains("trackchanges");
            foreach (DataRow row in waittime.Rows)
            {
                string name = row["CFGname"].ToString();
                // Only items whose history is kept can track changes.
                bool trackable = hasTrackChanges && row["trackchanges"] != System.DBNull.Value;
                waitinfo[name] = new[] { name, Tr.Do("Online help"), General.PathPrefix() + "Scanning/Itemwaittime/", trackable ? "1" : "0" };
            }
        }
    }
}
