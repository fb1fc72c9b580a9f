/*
 * Loads one asset's relations for the page markup: parent, child and user relations only when the
 * AssetID request value parses as an integer, then user-asset relation types on every load. The
 * three relation lists start empty, so a missing or non-numeric AssetID leaves them empty rather
 * than null.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Models;

public partial class Asset_Relations_EditRelations : NoViewStatePage
{
    public List<AssetRelation> AssetRelationsChildren = new List<AssetRelation>();
    public List<AssetRelation> AssetRelationsParents = new List<AssetRelation>();
    public List<AssetUserRelation> UserRelations = new List<AssetUserRelation>();
    public List<AssetRelationType> AssetRelationTypes;

    protected void Page_Load(object sender, EventArgs e)
    {
        AssetRelationController assetRelationController = new AssetRelationController(new AssetRelationRepository());

        int assetId = -1;
        if(int.TryParse(Request["AssetID"], out assetId))
        {
            AssetRelationsParents = assetRelationController.GetParentRelations(assetId);
            AssetRelationsChildren = assetRelationController.GetChildRelations(assetId);
            UserRelations = assetRelationController.GetAssetUserRelations(assetId, (LS.Enums.RelationType)(-1), true, "");
        }

        // This call sits outside the parse check, so the type list is filled even when no asset
        // was loaded.
        AssetRelationTypes = assetRelationController.GetAssetRelationTypes(LS.Enums.RelationType.UserAsset);
    }
}
