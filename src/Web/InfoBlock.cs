/*
 * Reads the info block type, element id and display flag from the request and exposes them, with
 * the current user's matching info block, as public fields.
 */
using System.Linq;
using LS;

public partial class InfoBlock : System.Web.UI.Page
{
    public LS.Models.InfoBlock InfoBlockObject;
    public string ElementId;
    public bool Display;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        var infoBlockId = int.Parse(Request["type"]);
        InfoBlockObject = LS.User.Current().InfoBlocks.FirstOrDefault(x => x.InfoBlockId == infoBlockId);
        ElementId = Request["id"];
        Display = Request["display"] == "1";
    }
}
