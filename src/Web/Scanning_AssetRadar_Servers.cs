/*
 * Loads the asset radar servers for the page; if none exist, runs the upgrade stored procedure
 * with the current script set once, then reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LS.Linq;
using LS.Models.AssetRadar;
using Ralvorix;
using System.Data.Linq;

public partial class Scanning_AssetRadar_Servers : RalvorixPage
{
    protected IList<AssetRadarServer> Servers;

    protected void Page_Load(object sender, EventArgs e)
    {
        Servers = Database.Current.AssetRadarServers.ToList();
        if (!Servers.Any())
        {
            LS.QueryBuilder.Database db = new LS.QueryBuilder.NoUserDatabase(Global.DatabaseInfo);
            // The data context is disposed right after this single call.
            using (DataContext dataContext = db.GetDataContext())
                dataContext.ExecuteQuery<int>("exec [dbo].[spUpgradeRoutine] {0}, @resultvalue = 0", Database.Current.DatabaseInfo.ScriptSet);
            // Re-queried after the procedure runs; the list may still be empty.
            Servers = Database.Current.AssetRadarServers.ToList();
        }
    }
}
