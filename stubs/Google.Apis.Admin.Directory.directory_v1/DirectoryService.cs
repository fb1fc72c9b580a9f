// Stands in for Google.Apis.Admin.Directory.directory_v1.DirectoryService of the generated Admin SDK
// Directory API client (not served). Only the Chrome OS devices resource is present; the requests are
// sent by the served Google.Apis client library to the service's base URI (the initializer's BaseUri
// when one is set).
using System.Collections.Generic;
using Google.Apis.Discovery;
using Google.Apis.Services;

namespace Google.Apis.Admin.Directory.directory_v1
{
    /// <summary>
    /// The Directory API service.
    /// </summary>
    public class DirectoryService : BaseClientService
    {
        public const string Version = "directory_v1";

        public DirectoryService(Initializer initializer)
            : base(initializer)
        {
            Chromeosdevices = new ChromeosdevicesResource(this);
            BaseUri = GetEffectiveUri(BaseUriOverride, "https://admin.googleapis.com/");
        }

        public override IList<string> Features => new string[0];

        public override string Name => "admin";

        public override string BaseUri { get; }

        public override string BasePath => "";

        public override string BatchUri => BaseUri + "batch/admin/directory_v1";

        public override string BatchPath => "batch/admin/directory_v1";

        public virtual ChromeosdevicesResource Chromeosdevices { get; }

        /// <summary>
        /// The OAuth 2.0 scopes of the Directory API that the callers ask for.
        /// </summary>
        public class Scope
        {
            /// <summary>View your Chrome OS devices' metadata.</summary>
            public static string AdminDirectoryDeviceChromeosReadonly = "https://www.googleapis.com/auth/admin.directory.device.chromeos.readonly";
        }
    }
}
