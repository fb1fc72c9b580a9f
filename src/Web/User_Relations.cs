/*
 * Page load reads the user name, domain, OU and comma-separated AD object ids from the request. It
 * loads that user's asset relations only when both name and domain are given. In edit mode it
 * calls the editor role check and then loads all relation types.
 */
using System;
using System.Collections.Generic;
using LS;
using LS.Controllers;
using LS.DAL;
using System.Linq;
using LS.Models;

public partial class User_Relations : System.Web.UI.Page
{
    public List<AssetUserRelation> AssetUserRelations = new List<AssetUserRelation>();
    public List<AssetRelationType> RelationTypes = new List<AssetRelationType>();

    public bool Editing;
    public string Username;
    public string Userdomain;
    public string Ou;
    public List<int> AdObjectIds;

    protected void Page_Load(object sender, EventArgs e)
    {
        var assetUserRelationController = new AssetRelationController(new AssetRelationRepository());

        Username = Request["Username"];
        Userdomain = Request["Userdomain"];
        Ou = Request["Ou"];

        // Empty entries are dropped, so "3,,7" yields [3, 7], and a missing value gives an empty
        // list; a non-numeric id makes int.Parse throw.
        AdObjectIds = (Request["AdObjectIds"] ?? "").Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();

        if (!string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Userdomain))
        {
            AssetUserRelations = assetUserRelationController.GetAssetUserRelations(Username, Userdomain, Ou, AdObjectIds);
        }

        // Only the exact value "1" turns on editing.
        Editing = Request["edit"] == "1";
        if (Editing)
        {
            LS.User.Current().CheckRoleRedirect(Enums.Permission.User_Editor);
            RelationTypes = assetUserRelationController.GetAssetRelationTypes(Enums.RelationType.All);
        }
    }
}
