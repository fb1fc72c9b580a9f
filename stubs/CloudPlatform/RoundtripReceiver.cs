// Cloud platform stand-in: the gRPC roundtrip service (roundtrip.RoundtripService) that receives the result of
// each cloud command an installation has carried out.
using System;
using System.Threading.Tasks;
using Grpc.Core;
using Ralvorix.Roundtrip.GRPC;

namespace CloudPlatform
{
    /// <summary>
    /// Takes one result per call, authorized by the installation's token; the entity's name, id and action
    /// come in the call's headers. Each result is kept with its installation and written to the console.
    /// </summary>
    public class RoundtripReceiver : RoundtripService.RoundtripServiceBase
    {
        private readonly Platform _platform;

        public RoundtripReceiver(Platform platform)
        {
            _platform = platform;
        }

        public override Task<RoundtripServiceSendOneResponse> SendOne(RoundtripServiceSendOneRequest request, ServerCallContext context)
        {
            if (!(_platform.Owner(context.RequestHeaders.GetValue("authorization")) is Installation installation))
            {
                throw new RpcException(new Status(StatusCode.Unauthenticated, "The access token is missing, expired or unknown."));
            }
            string result = $"{context.RequestHeaders.GetValue("entityname")} action {context.RequestHeaders.GetValue("entityaction")} cloud id {request.CloudId} on-prem id {request.OnPremId}: " +
                            (request.IsSuccess ? "success" : "failure") + (string.IsNullOrEmpty(request.ResultMessage?.Data) ? "" : " (" + request.ResultMessage.Data + ")");
            lock (installation.Results) installation.Results.Add(result);
            Console.WriteLine($"roundtrip from installation {installation.InstallKey}: {result}");
            return Task.FromResult(new RoundtripServiceSendOneResponse());
        }
    }
}
