using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using LS.Controllers;
using LS.Enums;
using LS.Models;

namespace LS.WS
{
    /// <summary>
    /// The warnings and news box of the page header (MainMaster/WarningsFeaturesInfo.aspx): the
    /// licence's use of its asset limit, the features announced since the last update that the
    /// user has not dismissed (open on the first page of a session), and the announced features
    /// that the licence does not open (icon, name, page on the licensing site).
    /// </summary>
    public static class WarningsFeaturesInfo
    {
        private const string ShownKey = "newfeaturesshown";

        public static void Load(object sender, EventArgs e, ref License Licence, ref bool Above95Percent, ref int PercentageInUse, ref List<NewFeature> NewFeatures,
            ref bool ShowNewFeatures, ref List<string[]> GatedFeatures, ref string FeatureWarningQuerystring, ref bool NewFeaturesShown)
        {
            HttpContext context = HttpContext.Current;
            User user = User.Current();
            Licence = (License)CacheController.GetFromCache(CacheItem.License);
            int assetCount = Reportaspx.GetActiveAssetCount();
            PercentageInUse = Licence.AssetPercentageInUse(assetCount);
            Above95Percent = PercentageInUse > 95;
            NewFeatures = user.NewFeatures;
            ShowNewFeatures = NewFeatures.Count > 0;
            License licence = Licence;
            GatedFeatures = licence.HasAccessToFeatures()
                ? new List<string[]>()
                : NewFeatures.Where(f => f.IsGated).Select(f => new[] { f.Icon, f.Name, Slug(f.Name) }).ToList();
            FeatureWarningQuerystring = Convert.ToBase64String(Encoding.UTF8.GetBytes("pid=" + licence.OrderReference + "&email=" + licence.Orderedby + "&licensetype=" + licence.Edition + "&assetlimit=" + licence.Assets + "&assetcount=" + assetCount));
            NewFeaturesShown = context.Session != null && context.Session[ShownKey] != null;
            if (context.Session != null && !context.Session.IsReadOnly && ShowNewFeatures)
            {
                context.Session[ShownKey] = true;
            }
        }

        private static string Slug(string name)
        {
            var slug = new StringBuilder();
            foreach (char c in (name ?? "").ToLowerInvariant())
            {
                slug.Append(char.IsLetterOrDigit(c) ? c : '-');
            }
            return slug.ToString().Trim('-');
        }
    }
}
