/*
 * A page with no load logic whose Master property returns the base master page cast to
 * ASP.asset_master.
 */
using System;
using LS;

namespace Assets.AssetSections
{


    public partial class Assets_AssetSections_AwsEc2Instance : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        public new ASP.asset_master Master
        {
            get => (ASP.asset_master)base.Master;
        }
    }
}
