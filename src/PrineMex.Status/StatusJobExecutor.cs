using System.Linq;
using System.Threading.Tasks;
using Grpc.Core;
using PrineMex.Status.Data;
using PrineMex.Status.Data.Database;
using PrineMex.Status.Data.Database.Model;
using Ralvorix.ServiceStatusAPI.GRPC;
using static Ralvorix.ServiceStatusAPI.GRPC.InstallationDataMessage.Types;

namespace PrineMex.Status
{
    /// <summary>
    /// Sends the installation status and the scanning queue to the status service over one encrypted gRPC
    /// channel that is opened in the constructor and lives until Dispose.
    /// </summary>
    public class StatusJobExecutor : IStatusJobExecutor
    {
        private readonly IStatusServiceIntegrationConfiguration _config;
        private readonly Channel _channel;
        private readonly DatabaseContextProvider _provider;
        private readonly StatusInfoRepository _repository;

        public StatusJobExecutor(IStatusServiceIntegrationConfiguration config)
        {
            _config = config;
            _channel = new Channel(_config.GrpcConnectionString, new SslCredentials());
            _provider = new DatabaseContextProvider(config);
            _repository = new StatusInfoRepository(_provider);
        }

        public Task SendStatusInfoPartialAsync()
        {
            return SendStatusInfoAsync(InstallationMessageType.Partial);
        }

        public Task SendStatusInfoFullAsync()
        {
            return SendStatusInfoAsync(InstallationMessageType.Full);
        }

        public async Task SendQueueInfoAsync()
        {
            var message = new ScanningQueueMessage();
            using (var context = _provider.GetStatusDbContext())
            {
                var records = await context.GetScanningQueueInfoAsync();
                message.TotalInIpQueue = await context.GetCountByTypeAsync(ScanProgressType.InIPQueue);
                message.TotalInWindowsQueue = await context.GetCountByTypeAsync(ScanProgressType.InQueue);
                message.Data.AddRange(records.Select(r => new ScanningQueueData
                {
                    Target = r.Target ?? string.Empty,
                    ScanServer = r.ScanServer ?? string.Empty,
                    Priority = r.Priority,
                    ScanType = (int)r.ScanType,
                    IpAddress = r.IpAddress ?? string.Empty
                }));
            }

            await GetClient().SendQueueInfoAsync(new SendQueueInfoRequest
            {
                Message = message,
                InstallKey = _config.InstallKey ?? string.Empty,
                ClientKey = _config.ClientKey ?? string.Empty
            }, GetCallOptions());
        }

        private async Task SendStatusInfoAsync(InstallationMessageType messageType)
        {
            var message = await _repository.GetStatusInfoAsync(messageType);
            await GetClient().SendStatusInfoAsync(new SendStatusInfoRequest
            {
                Message = message,
                InstallKey = _config.InstallKey ?? string.Empty,
                ClientKey = _config.ClientKey ?? string.Empty,
                LsVersion = _config.LSVersion ?? string.Empty
            }, GetCallOptions());
        }

        private ServiceStatusService.ServiceStatusServiceClient GetClient()
        {
            return new ServiceStatusService.ServiceStatusServiceClient(_channel);
        }

        private CallOptions GetCallOptions()
        {
            return new CallOptions(new Metadata { new Metadata.Entry("authorization", _config.GrpcAuthenticationToken) });
        }

        public void Dispose()
        {
            _channel.ShutdownAsync();
        }
    }
}
