using System.Collections.Generic;

namespace LS.Models.RSS
{
    /// <summary>
    /// A news feed as the news widget shows it: its title and items.
    /// </summary>
    public class Feed
    {
        public Feed()
        {
            Items = new List<FeedItem>();
        }

        public string Title { get; set; }
        public List<FeedItem> Items { get; set; }
    }
}
