/*
 * Sends roundtrip results to a remote gRPC service, with one call per entity. The constructor
 * opens a single TLS channel from the configured connection string. Each send builds a client on
 * that channel and attaches per-call headers carrying the token and the entity's identity. Dispose
 * starts shutting the channel down.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Grpc.Core;
using Ralvorix.Roundtrip.GRPC;

namespace PrineMex.Roundtrip
{
    public class RoundtripJobExecutor : IRoundtripJobExecutor
    {
        private readonly Channel _channel;
        public IRoundtripServiceIntegrationConfiguration _config { get; }

        public RoundtripJobExecutor(IRoundtripServiceIntegrationConfiguration config)
        {
            _config = config;
            // The channel is created once and shared by every client that GetClient returns; this
            // executor owns it.
            _channel = new Channel(_config.GrpcConnectionString, new SslCredentials());
        }

        public async Task SendRoundtripMessageAsync(RoundtripEntity entity)
        {
            // Wraps the entity in a one-element array so both overloads share the same send loop.
            await SendRoundtripMessageAsync(new[] { entity });
        }

        public async Task SendRoundtripMessageAsync(IEnumerable<RoundtripEntity> entities)
        {
            var client = GetClient();
            // Calls are awaited one at a time in input order; if a call throws, the later entities
            // are not sent.
            foreach(var entity in entities)
            {
                // A null Message is sent as a NullableString with its Null case set; otherwise its
                // Data case holds the text.
                await client.SendOneAsync(new RoundtripServiceSendOneRequest
                {
                    CloudId = entity.CloudId,
                    IsSuccess = entity.IsSucces,
                    OnPremId = entity.OnPremId,
                    ResultMessage = entity.Message == null ? new NullableString { Null = Google.Protobuf.WellKnownTypes.NullValue.NullValue } : new NullableString
                    {
                        Data = entity.Message
                    }
                }, GetCallOptions(entity));
            }
        }

        private RoundtripService.RoundtripServiceClient GetClient()
        {
            return new RoundtripService.RoundtripServiceClient(_channel);
        }

        private CallOptions GetCallOptions(RoundtripEntity msg)
        {
            var headers = new Metadata();
            // Headers are rebuilt for every call from the configured token, the entity name, the
            // OnPremId and the action name.
            var token = new Metadata.Entry("authorization", _config.GrpcAuthenticationToken);
            headers.Add(token);
            headers.Add(new Metadata.Entry("entityName", msg.EntityName));
            headers.Add(new Metadata.Entry("entityId", msg.OnPremId));
            headers.Add(new Metadata.Entry("entityAction", msg.Action.ToString()));
            return new CallOptions(headers);
        }

        public void Dispose()
        {
            _channel.ShutdownAsync();
        }
    }
}
