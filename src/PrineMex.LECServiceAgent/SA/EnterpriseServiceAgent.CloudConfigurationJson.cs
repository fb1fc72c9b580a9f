using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PrineMex.LECServiceAgent.SA
{
    public partial class EnterpriseServiceAgent
    {
        /// <summary>
        /// The dynamic credentials as stored in the remote configuration: compact JSON. Text that
        /// is not JSON is a FormatException.
        /// </summary>
        private static string GetCloudConfigurationJson(string credentials)
        {
            try
            {
                return JToken.Parse(credentials).ToString(Formatting.None);
            }
            catch (JsonReaderException ex)
            {
                throw new FormatException("The dynamic credentials are not valid JSON.", ex);
            }
        }
    }
}
