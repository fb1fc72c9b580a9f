/*
 * Fetches one DataTable of combined relations for the asset named by AssetID and exposes it
 * publicly for the page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Controllers;
using LS.DAL;

public partial class Asset_Relations_ShowRelations : System.Web.UI.Page
{
    public System.Data.DataTable CombinedRelations = new System.Data.DataTable();
    protected void Page_Load(object sender, EventArgs e)
    {
        AssetRelationController ctrl = new AssetRelationController(new AssetRelationRepository());

        // int.Parse throws when AssetID is absent or not numeric, so this page has no empty
        // fallback.
        CombinedRelations = ctrl.GetCombinedRelations(int.Parse((Request["AssetID"])));
    }
}
