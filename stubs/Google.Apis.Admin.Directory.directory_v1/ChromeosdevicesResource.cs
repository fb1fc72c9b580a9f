// Stands in for the "chromeosdevices" resource of the generated Admin SDK Directory API client (not
// served): the list and get requests, as the API defines their paths and parameters.
using Google.Apis.Admin.Directory.directory_v1.Data;
using Google.Apis.Requests;
using Google.Apis.Services;
using Google.Apis.Util;

namespace Google.Apis.Admin.Directory.directory_v1
{
    /// <summary>
    /// The Chrome OS devices of a customer.
    /// </summary>
    public class ChromeosdevicesResource
    {
        private readonly IClientService service;

        public ChromeosdevicesResource(IClientService service)
        {
            this.service = service;
        }

        /// <summary>Retrieves a paginated list of Chrome OS devices within an account.</summary>
        public virtual ListRequest List(string customerId)
        {
            return new ListRequest(service, customerId);
        }

        /// <summary>Retrieves a Chrome OS device's properties.</summary>
        public virtual GetRequest Get(string customerId, string deviceId)
        {
            return new GetRequest(service, customerId, deviceId);
        }

        /// <summary>GET admin/directory/v1/customer/{customerId}/devices/chromeos</summary>
        public class ListRequest : ClientServiceRequest<ChromeOsDevices>
        {
            public ListRequest(IClientService service, string customerId)
                : base(service)
            {
                CustomerId = customerId;
                InitParameters();
            }

            [RequestParameter("customerId", RequestParameterType.Path)]
            public virtual string CustomerId { get; private set; }

            [RequestParameter("pageToken", RequestParameterType.Query)]
            public virtual string PageToken { get; set; }

            public override string MethodName => "list";

            public override string HttpMethod => "GET";

            public override string RestPath => "admin/directory/v1/customer/{customerId}/devices/chromeos";

            protected override void InitParameters()
            {
                base.InitParameters();
                RequestParameters.Add("customerId", new Google.Apis.Discovery.Parameter
                {
                    Name = "customerId",
                    IsRequired = true,
                    ParameterType = "path"
                });
                RequestParameters.Add("pageToken", new Google.Apis.Discovery.Parameter
                {
                    Name = "pageToken",
                    IsRequired = false,
                    ParameterType = "query"
                });
            }
        }

        /// <summary>GET admin/directory/v1/customer/{customerId}/devices/chromeos/{deviceId}</summary>
        public class GetRequest : ClientServiceRequest<ChromeOsDevice>
        {
            public GetRequest(IClientService service, string customerId, string deviceId)
                : base(service)
            {
                CustomerId = customerId;
                DeviceId = deviceId;
                InitParameters();
            }

            [RequestParameter("customerId", RequestParameterType.Path)]
            public virtual string CustomerId { get; private set; }

            [RequestParameter("deviceId", RequestParameterType.Path)]
            public virtual string DeviceId { get; private set; }

            public override string MethodName => "get";

            public override string HttpMethod => "GET";

            public override string RestPath => "admin/directory/v1/customer/{customerId}/devices/chromeos/{deviceId}";

            protected override void InitParameters()
            {
                base.InitParameters();
                RequestParameters.Add("customerId", new Google.Apis.Discovery.Parameter
                {
                    Name = "customerId",
                    IsRequired = true,
                    ParameterType = "path"
                });
                RequestParameters.Add("deviceId", new Google.Apis.Discovery.Parameter
                {
                    Name = "deviceId",
                    IsRequired = true,
                    ParameterType = "path"
                });
            }
        }
    }
}
