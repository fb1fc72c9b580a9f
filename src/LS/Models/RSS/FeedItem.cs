using System;

namespace LS.Models.RSS
{
    /// <summary>
    /// One article of a news feed.
    /// </summary>
    public class FeedItem
    {
        public string Title { get; set; }
        public string Url { get; set; }
        public string Description { get; set; }
        public DateTime PublishDate { get; set; }
    }
}
