using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS;
using LS.Enums;

/// <summary>
/// The assets table of the LsAgent assets page (~/Assets/Echo/Assets.aspx, which Assets/Echo/EchoAssets.aspx executes and
/// its script loads with its filters): the agents' assets (dbo.EchoAssets, not deleted) with their asset (tblAssets) and
/// group (dbo.EchoGroups). Request: sort (the column's number, from 2: enabled, name, IP address, group, last LsAgent
/// scan, version, type), order, page (from 1), top (the page size, 100) and the column filters s1 (1 enabled, 2 disabled)
/// to s6, which a column's text must contain.
/// </summary>
public partial class Assets_Echo_Assets : System.Web.UI.Page
{
    private static readonly string[] Columns =
    {
        "a.Status", "t.AssetName", "t.IPAddress", "g.Name", "t.LastLsAgent", "t.LsAgentVersion", "t.Assettype"
    };

    public DataTable Assets;
    public int Total;
    public int Sort;
    public string Order;
    public int PageNumber;
    public int Top;
    public string[] Filters = new string[7];

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.LsAgent_Configuration);
        Sort = Number("sort", 3);
        Sort = Sort < 2 || Sort > Columns.Length + 1 ? 3 : Sort;
        Order = string.Equals(Request["order"], "desc", StringComparison.OrdinalIgnoreCase) ? "desc" : "asc";
        PageNumber = Math.Max(1, Number("page", 1));
        Top = Math.Max(1, Number("top", 100));
        var where = new List<string> { "a.Deleted IS NULL" };
        var parameters = new List<System.Data.SqlClient.SqlParameter>();
        for (int i = 1; i < Filters.Length; i++)
        {
            Filters[i] = Request["s" + i] ?? "";
            if (i == 1 && (Filters[i] == "1" || Filters[i] == "2"))
            {
                where.Add("a.Status = @s1");
                parameters.Add(DB.NewDBParameter("@s1", int.Parse(Filters[i])));
            }
            else if (i > 1 && Filters[i] != "")
            {
                where.Add((i == 5 ? "CONVERT(nvarchar(30), t.LastLsAgent, 120)" : "ISNULL(" + Columns[i - 1] + ", '')") + " LIKE '%' + @s" + i + " + '%'");
                parameters.Add(DB.NewDBParameter("@s" + i, Filters[i]));
            }
        }
        string from = @" FROM dbo.EchoAssets a LEFT OUTER JOIN tblAssets t ON t.AssetID = a.AssetID INNER JOIN dbo.EchoGroups g ON g.GroupID = a.GroupID
    LEFT OUTER JOIN tsysAssetTypes ty ON ty.AssetType = t.Assettype
WHERE " + string.Join(" AND ", where);
        Total = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(1)" + from, parameters.Select(p => DB.NewDBParameter(p.ParameterName, p.Value)).ToArray()));
        parameters.Add(DB.NewDBParameter("@skip", (PageNumber - 1) * Top));
        parameters.Add(DB.NewDBParameter("@top", Top));
        Assets = DB.ExecuteDataset("SELECT * FROM (SELECT ROW_NUMBER() OVER (ORDER BY " + Columns[Sort - 2] + " " + Order + @") AS RowNr, a.ID, a.AssetID, a.Status,
    t.AssetName, t.IPAddress, t.LastLsAgent, t.LsAgentVersion, t.Assettype AS AssetType, ty.AssetTypeIcon16 AS Icon, g.Name AS GroupName" + from
            + ") AS assets WHERE RowNr > @skip AND RowNr <= @skip + @top ORDER BY RowNr", parameters.ToArray());
    }

    private int Number(string name, int value)
    {
        int number;
        return int.TryParse(Request[name], out number) ? number : value;
    }
}
