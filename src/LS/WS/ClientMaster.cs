using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.Models.Helpdesk;
using LS.WS.Exclude;

namespace LS.WS
{
    /// <summary>
    /// The data of the helpdesk's end-user master page (helpdesk/Client.master).
    /// </summary>
    public static class ClientMaster
    {
        public static void Init(object sender, EventArgs e, ref DataTable hdheader, ref string hdlogo, ref DataTable user, ref Dictionary<int, HDShortcut> hdshortcuts, ref DataTable hdSettings, ref JsHelpdeskCache hdcache)
        {
            HttpApplicationState application = HttpContext.Current.Application;
            hdheader = application["hdlook"] as DataTable ?? hdheader;
            hdSettings = application["hdsetup"] as DataTable ?? hdSettings;
            string logoFolder = FolderMethods.GetPath(LSFolder.HelpdeskLogo);
            if (logoFolder != null && Directory.Exists(logoFolder))
            {
                hdlogo = new DirectoryInfo(logoFolder).GetFiles().Select(f => f.Name).OrderBy(n => n).FirstOrDefault() ?? "";
            }
            User current = User.Current();
            user = DB.ExecuteDataset("SELECT * FROM htblusers WHERE userid = @userid", DB.NewDBParameter("@userid", current.UserId));
            hdshortcuts = HDShortcutController.GetClonedCachedShortcuts();
            hdcache = current.Cache;
        }
    }
}
