using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;

namespace LS.WS
{
    /// <summary>
    /// The data of the ticket content setup page: types, states, priorities, agents, teams,
    /// template categories and the ticket type icons (helpdesk/icons).
    /// </summary>
    public static class TicketContent
    {
        public static void Load(out DataTable types, out DataTable states, out DataTable priorities, out List<string> icons, out DataTable agents, out DataTable setup, out DataTable teams, out DataTable templateCategories)
        {
            types = DB.ExecuteDataset("SELECT * FROM htbltickettypes ORDER BY typename");
            states = DB.ExecuteDataset("SELECT * FROM htblticketstates ORDER BY statename");
            priorities = DB.ExecuteDataset("SELECT * FROM htblpriorities ORDER BY sortorder");
            agents = DB.ExecuteDataset("SELECT htblagents.agentid, htblagents.active, htblusers.name FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid ORDER BY htblusers.name");
            teams = DB.ExecuteDataset("SELECT * FROM htblteams ORDER BY teamname");
            templateCategories = DB.ExecuteDataset("SELECT * FROM htbltemplatecategories ORDER BY name");
            setup = HttpContext.Current.Application["hdsetup"] as DataTable ?? new DataTable();
            string folder = HostingEnvironment.MapPath("~/helpdesk/icons/");
            icons = folder != null && Directory.Exists(folder) ? new DirectoryInfo(folder).GetFiles().Select(f => f.Name).OrderBy(n => n).ToList() : new List<string>();
        }
    }
}
