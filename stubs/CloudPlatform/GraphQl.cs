// Cloud platform stand-in: the platform's GraphQL API (POST /graphql), as the scanning service's cloud agent
// and the web console's link dialog call it.
using System;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace CloudPlatform
{
    /// <summary>
    /// Answers one GraphQL document by its first field. The service's operations are authorized by the
    /// installation's token in the Ralvorix-Lecagent-ClientKey header and answered in the shapes its agent
    /// reads (Clients, UpdateClient, Sync, RemoteCredentials, CreateCustomer, ...); the console's (sites,
    /// createInstallation) by a signed-in account's token in the Authorization header. The licence server
    /// behind licenseServerToken refuses every request.
    /// </summary>
    public class GraphQl
    {
        private static readonly Regex FirstField = new Regex(@"\{\s*(\w+)", RegexOptions.Compiled);
        private static readonly Regex StringArgument = new Regex(@"(\w+)\s*:\s*""((?:[^""\\]|\\.)*)""", RegexOptions.Compiled);
        private static readonly Regex BoolArgument = new Regex(@"(\w+)\s*:\s*(true|false)\b", RegexOptions.Compiled);

        private readonly Platform _platform;
        private readonly AwsQueues _queues;

        public GraphQl(Platform platform, AwsQueues queues)
        {
            _platform = platform;
            _queues = queues;
        }

        public async Task<object> AnswerAsync(string query, JsonElement variables, string agentAuthorization, string userAuthorization)
        {
            Match field = FirstField.Match(query ?? string.Empty);
            if (!field.Success)
            {
                return Error("The request holds no operation.", "GRAPHQL_PARSE_FAILED");
            }
            string operation = field.Groups[1].Value;
            string Argument(string name)
            {
                if (variables.ValueKind == JsonValueKind.Object && variables.TryGetProperty(name, out JsonElement value))
                    return value.ValueKind == JsonValueKind.String ? value.GetString() : value.ToString();
                Match m = StringArgument.Matches(query).FirstOrDefault(a => a.Groups[1].Value == name);
                return m == null ? null : Regex.Unescape(m.Groups[2].Value);
            }
            bool Flag(string name) => BoolArgument.Matches(query).Any(a => a.Groups[1].Value == name && a.Groups[2].Value == "true");

            if (operation == "sites" || operation == "createInstallation")
            {
                if (!(_platform.Owner(userAuthorization) is string account))
                {
                    return Error("Sign in first.", "UNAUTHENTICATED");
                }
                if (operation == "sites")
                {
                    return new { data = new { sites = _platform.Sites.Select(s => new { id = s.Id, name = s.Name }) } };
                }
                return await CreateInstallationAsync(account, Argument("siteId"), Argument("name"), Argument("description"), Argument("scanningServer"));
            }

            if (!(_platform.Owner(agentAuthorization) is Installation installation))
            {
                return Error("The access token is missing, expired or unknown.", "UNAUTHENTICATED");
            }
            Console.WriteLine($"graphql {operation} from installation {installation.InstallKey} ({installation.State})");
            switch (operation)
            {
                case "myInstallation":
                    return new { data = new { Clients = Client(installation) } };
                case "updateInstallation":
                    installation.Fqdn = Argument("fqdn");
                    installation.State = "pushToCloudStarting";
                    return new { data = new { UpdateClient = Client(installation) } };
                case "initialPushProgress":
                    // The push of the installation that was made ready for it is taken as complete.
                    Guid.TryParse(Argument("initialPushId"), out Guid pushId);
                    if (installation.State != "pushToCloudStarting" && installation.State != "pushingToCloud")
                    {
                        return new { data = new { CreateCustomer = new { State = "NotStarted", CustomerId = pushId } } };
                    }
                    installation.PushId = pushId;
                    installation.State = "pushingToCloud";
                    return new { data = new { CreateCustomer = new { State = "Completed", CustomerId = pushId } } };
                case "licenseServerToken":
                    return Error("The licence server refused to issue a licence token for this installation.", "LICENSE_REFUSED",
                        "licenseServerToken refused for installation " + installation.InstallKey, "The licence server refused to issue a licence token for this installation.");
                case "retrieveDynamicCredentials":
                    return new { data = new { RemoteCredentials = new { Credentials_UnprotectedCredentials = Array.Empty<object>(), Credentials_LastChanged = installation.Created.ToString("o") } } };
                case "newDynamicCredentialsAvailable":
                    return new { data = new { RemoteCredentials = new { Credentials_LastChanged = installation.Created.ToString("o") } } };
                case "unsyncInstallation":
                    installation.State = "disabled";
                    return new { data = new { UnsyncClient = new { RequestSuccessful = true } } };
                case "resyncInstallation":
                    installation.State = "pushToCloudStarting";
                    return new { data = new { ResyncClient = new { RequestSuccessful = true, Clients_Client = new { Value = installation.InstallKey.ToString() }, ProductSiteId = new { Value = installation.SiteId.ToString() } } } };
                case "unlinkInstallation":
                    _platform.Remove(installation);
                    Console.WriteLine($"installation {installation.InstallKey} unlinked (removeData: {Flag("removeData")})");
                    return new { data = new { UnlinkClient = new { RequestSuccessful = true } } };
                default:
                    return Error("Unknown operation " + operation + ".", "GRAPHQL_VALIDATION_FAILED");
            }
        }

        private async Task<object> CreateInstallationAsync(string account, string siteId, string name, string description, string scanningServer)
        {
            var site = _platform.Sites.FirstOrDefault(s => s.Id.ToString() == siteId);
            if (site.Name == null || string.IsNullOrWhiteSpace(name))
            {
                return Error("Choose a site and a name for the installation.", "BAD_USER_INPUT");
            }
            var installation = new Installation
            {
                InstallKey = Guid.NewGuid(),
                SiteId = site.Id,
                SiteName = site.Name,
                Name = name,
                Description = description,
                ScanningServer = scanningServer,
                ClientId = Platform.NewSecret().Substring(0, 20),
                ClientSecret = Platform.NewSecret(),
                State = "connected",
                Created = DateTime.UtcNow
            };
            // The service reads its commands from "<environment><install key>".
            installation.QueueUrl = await _queues.CreateQueueAsync(_platform.Environment.ToLowerInvariant() + installation.InstallKey);
            _platform.Add(installation);
            Console.WriteLine($"installation {installation.InstallKey} '{name}' linked by {account} to site '{site.Name}', queue {installation.QueueUrl}");
            return new
            {
                data = new
                {
                    createInstallation = new
                    {
                        installationId = installation.InstallKey,
                        siteId = site.Id,
                        siteName = site.Name,
                        clientId = installation.ClientId,
                        clientSecret = installation.ClientSecret
                    }
                }
            };
        }

        private static object Client(Installation installation)
        {
            return new
            {
                ProductSiteId = new { Value = installation.SiteId.ToString() },
                Id = new { Value = installation.InstallKey.ToString() },
                Name = new { Value = installation.Name },
                SoftwareVersion = new { Value = installation.Description },
                Clients_Client_state = new { Value = installation.State },
                Clients_Client_endpoint = new { Value = installation.Fqdn }
            };
        }

        private static object Error(string message, string code, string logMessage = null, string userMessage = null)
        {
            object details = logMessage == null ? null : new { errorLogMessage = logMessage, errorUserMessage = userMessage };
            return new { errors = new[] { new { message, extensions = new { code, details } } } };
        }
    }
}
