using System.Collections.Generic;

namespace LS.Models
{
    /// <summary>
    /// An entry of an asset page's menu: title, link, 16x16 image (under images/), the CSS class
    /// ("active" for the page shown) and its sub-entries.
    /// </summary>
    public class AssetMenuItem
    {
        public AssetMenuItem()
        {
            Items = new List<AssetMenuItem>();
        }

        public string Title { get; set; }
        public string Link { get; set; }
        public string Image { get; set; }
        public string Classname { get; set; }
        public List<AssetMenuItem> Items { get; set; }
    }
}
