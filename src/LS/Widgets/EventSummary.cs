using System;
using System.Data;
using System.Globalization;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace LS.Widgets
{
    /// <summary>
    /// The event summary widget: the error and warning events (types 1 and 2) of the Windows
    /// event logs of the last days, by source, of all computers, servers (domain role 2 and up:
    /// role 2) or workstations (role 3), optionally of one domain; most frequent first.
    /// </summary>
    public static class EventSummary
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref int dayss, ref string displaydomainrole, ref string domain, ref DataTable result,
            ref int thedomainrole, ref TextBox txtdomain, ref TextBox days, ref DropDownList domainrole)
        {
            var page = (BaseControl)WidgetForm.Page;
            WidgetForm.Action = page.FormAction;
            WidgetSettings settings = WidgetSettings.ForRequest();
            domainrole.Items.Clear();
            domainrole.Items.Add(new ListItem(Tr.Do("All computers"), "0"));
            domainrole.Items.Add(new ListItem(Tr.Do("Servers"), "2"));
            domainrole.Items.Add(new ListItem(Tr.Do("Workstations"), "3"));
            if (page.IsPostBack)
            {
                settings.Set("days", page.Request.Form[days.UniqueID] ?? "7");
                settings.Set("domain", page.Request.Form[txtdomain.UniqueID] ?? "");
                settings.Set("role", page.Request.Form[domainrole.UniqueID] ?? "0");
                settings.Save();
            }
            dayss = Math.Max(1, settings.GetInt("days", 7));
            domain = settings.Get("domain").Trim();
            thedomainrole = settings.GetInt("role", 0);
            if (thedomainrole != 2 && thedomainrole != 3)
            {
                thedomainrole = 0;
            }
            days.Text = dayss.ToString(CultureInfo.InvariantCulture);
            txtdomain.Text = domain;
            ListItem role = domainrole.Items.FindByValue(thedomainrole.ToString(CultureInfo.InvariantCulture));
            domainrole.ClearSelection();
            role.Selected = true;
            displaydomainrole = thedomainrole == 0 ? "" : role.Text;
            result = DB.ExecuteDataset(@"SELECT tblNtlog.Eventtype, tblNtlog.SourcenameID, tblNtlogSource.Sourcename, COUNT(*) AS Total
FROM tblNtlog INNER JOIN tblNtlogSource ON tblNtlogSource.SourcenameID = tblNtlog.SourcenameID
INNER JOIN tblAssets ON tblAssets.AssetID = tblNtlog.AssetID
LEFT OUTER JOIN tblComputersystem ON tblComputersystem.AssetID = tblNtlog.AssetID
WHERE tblNtlog.Eventtype IN (1, 2) AND tblNtlog.TimeGenerated >= DATEADD(day, -@days, GETDATE())
    AND (@domain = '' OR tblAssets.Domain = @domain)
    AND (@role = 0 OR (@role = 2 AND tblComputersystem.Domainrole >= 2) OR (@role = 3 AND tblComputersystem.Domainrole < 2))
GROUP BY tblNtlog.Eventtype, tblNtlog.SourcenameID, tblNtlogSource.Sourcename
ORDER BY Total DESC", DB.NewDBParameter("@days", dayss), DB.NewDBParameter("@domain", domain), DB.NewDBParameter("@role", thedomainrole));
        }
    }
}
