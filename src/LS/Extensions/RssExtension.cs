using System.Linq;
using System.ServiceModel.Syndication;
using System.Xml;
using LS.Models.RSS;

namespace LS.Extensions
{
    /// <summary>
    /// Turns a syndication feed read from a reader into the news widget's feed.
    /// </summary>
    public static class RssExtension
    {
        public static Feed MapRssFeed(this XmlReader reader, SyndicationFeed syndicationFeed)
        {
            var feed = new Feed { Title = syndicationFeed.Title == null ? "" : syndicationFeed.Title.Text };
            foreach (SyndicationItem item in syndicationFeed.Items)
            {
                SyndicationLink link = item.Links.FirstOrDefault();
                feed.Items.Add(new FeedItem
                {
                    Title = item.Title == null ? "" : item.Title.Text,
                    Url = link == null ? "" : link.Uri.ToString(),
                    Description = item.Summary == null ? "" : item.Summary.Text,
                    PublishDate = item.PublishDate.DateTime
                });
            }
            return feed;
        }
    }
}
