// Cloud platform stand-in: the gRPC status service (ServiceStatusService) that receives an installation's
// status and scanning queue reports.
using System;
using System.Threading.Tasks;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Ralvorix.ServiceStatusAPI.GRPC;

namespace CloudPlatform
{
    /// <summary>
    /// Takes the status and queue reports of an installation, authorized by its token, and writes what they
    /// hold to the console.
    /// </summary>
    public class StatusReceiver : ServiceStatusService.ServiceStatusServiceBase
    {
        private readonly Platform _platform;

        public StatusReceiver(Platform platform)
        {
            _platform = platform;
        }

        public override Task<Empty> SendStatusInfo(SendStatusInfoRequest request, ServerCallContext context)
        {
            Installation installation = Authorize(context);
            Console.WriteLine($"status from installation {installation.InstallKey} (version {request.LsVersion}): {request.Message}");
            return Task.FromResult(new Empty());
        }

        public override Task<Empty> SendQueueInfo(SendQueueInfoRequest request, ServerCallContext context)
        {
            Installation installation = Authorize(context);
            Console.WriteLine($"scanning queue from installation {installation.InstallKey}: {request.Message}");
            return Task.FromResult(new Empty());
        }

        private Installation Authorize(ServerCallContext context)
        {
            return _platform.Owner(context.RequestHeaders.GetValue("authorization")) as Installation
                   ?? throw new RpcException(new Status(StatusCode.Unauthenticated, "The access token is missing, expired or unknown."));
        }
    }
}
