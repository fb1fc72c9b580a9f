using System.Collections.Generic;
using Newtonsoft.Json;

namespace LS.Models.Azure
{
    /// <summary>
    /// What every scanned Azure resource has: its Azure id, name, region, provisioning state and
    /// tags. The tags are stored as a JSON object of name/value pairs.
    /// </summary>
    public abstract class AzureResource
    {
        private string _tags;

        protected AzureResource()
        {
            TagsCollection = new Dictionary<string, string>();
        }

        public int Id { get; set; }
        public string AzureId { get; set; }
        public string Name { get; set; }
        public string Region { get; set; }
        public string ProvisioningState { get; set; }
        public Dictionary<string, string> TagsCollection { get; private set; }

        /// <summary>
        /// The stored tags; setting them fills TagsCollection.
        /// </summary>
        public string Tags
        {
            get { return _tags; }
            set
            {
                _tags = value;
                TagsCollection = string.IsNullOrWhiteSpace(value)
                    ? new Dictionary<string, string>()
                    : JsonConvert.DeserializeObject<Dictionary<string, string>>(value) ?? new Dictionary<string, string>();
            }
        }
    }
}
