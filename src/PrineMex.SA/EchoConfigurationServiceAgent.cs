/*
 * Wraps a generated WCF client for the echo configuration service. The constructor fixes an HTTPS
 * binding with a large message limit, long timeouts and optional proxy credentials. Every other
 * instance method except Dispose forwards one call to that client. Replies are copied into domain
 * types, and outgoing assets and groups are copied into service types, with each asset's Config
 * built by a caller-supplied mapper. That mapper receives the agent key, the asset id and a client
 * version read from a file beside the application. UnZip is a standalone helper that does not
 * touch the client.
 */
using PrineMex.Domain;
using PrineMex.Domain.Echo;
using PrineMex.ISA;
using PrineMex.SA.Connected_Services.EchoConfigurationServiceReference;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Net;
using PrineMex.Utilities.HttpClient;
using log4net;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using VerifyRelayDto = PrineMex.Domain.Echo.VerifyRelayDto;
using OverrideRelayAccessDto = PrineMex.Domain.Echo.OverrideRelayAccessDto;

namespace PrineMex.SA
{
    public class EchoConfigurationServiceAgent : IEchoConfigurationServiceAgent, IDisposable
    {

        /// <summary>
        /// Created once in the constructor, shared by every call and disposed in Dispose.
        /// </summary>
        private readonly EchoConfigurationServiceClient _echoConfigurationServiceClient;



        public EchoConfigurationServiceAgent(bool enableProxy = false, string proxyName = "", int proxyPort = 0,
            bool enableProxyAuth = false, string proxyLogin = "", string proxyPassword = "", string proxyDomain = "")
        {
            _echoConfigurationServiceClient = new EchoConfigurationServiceClient();

            // This binding replaces the client's configured one entirely; Transport mode means
            // HTTPS, and a message above 104857600 bytes (100 × 1024 × 1024) is rejected.
            var myBinding = new BasicHttpBinding();
            myBinding.Security.Mode = BasicHttpSecurityMode.Transport;
            myBinding.MaxReceivedMessageSize = 104857600; // 100MB
            myBinding.SendTimeout = TimeSpan.FromMinutes(5);
            myBinding.ReceiveTimeout = TimeSpan.FromMinutes(5);

            if (enableProxy)
            {
                myBinding.UseDefaultWebProxy = false;
                var myProxyUri = new System.Net.WebProxy(proxyName, proxyPort);
                myBinding.ProxyAddress = myProxyUri.Address;

                // Credentials are set only when auth is enabled and both login and password are
                // non-blank; otherwise the proxy is used without credentials.
                if (enableProxyAuth && !string.IsNullOrWhiteSpace(proxyLogin) &&
                    !string.IsNullOrWhiteSpace(proxyPassword))
                {
                    // A blank domain selects Basic proxy auth with the plain login; otherwise
                    // Windows auth is used with the domain and login.
                    if (string.IsNullOrWhiteSpace(proxyDomain))
                    {
                        myBinding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.Basic;
                        _echoConfigurationServiceClient.ClientCredentials.UserName.UserName = proxyLogin;
                        _echoConfigurationServiceClient.ClientCredentials.UserName.Password = proxyPassword;
                    }
                    else
                    {
                        myBinding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.Windows;
                        _echoConfigurationServiceClient.ClientCredentials.Windows.ClientCredential = new NetworkCredential(proxyLogin, proxyPassword, proxyDomain);
                    }

                }
            }
            
            // Assigned after every setting above is in place, and it has to be set before the
            // first service call opens the channel.
            _echoConfigurationServiceClient.Endpoint.Binding = myBinding;
        }


        /// <summary>
        /// Path of a file in the application base directory; UpdateConfiguration reads its product
        /// version when the file exists.
        /// </summary>
        public static readonly string EchoClientPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringLookup.mx(296308841));

        /// <summary>
        /// A null reply becomes an empty list so callers can iterate without checking; otherwise
        /// each record is copied field by field, keeping the service's order.
        /// </summary>
        public List<AssetScan> GetAssetData(Guid relayKey)
        {
            var dbAssets = _echoConfigurationServiceClient.GetAssetData(relayKey);
            if (dbAssets == null)
            {
                return new List<AssetScan>();
            }

            var result = new List<AssetScan>();
            
            foreach (var dbAsset in dbAssets)
            {
                var assetScan = new AssetScan
                {
                    Content = dbAsset.Scan,
                    AssetId = dbAsset.AssetId,
                    AssetDataId = dbAsset.Id,
                    ScanDate = dbAsset.Date
                };

                result.Add(assetScan);
            }

            return result;
        }

        /// <summary>
        /// Expects a GZip stream followed by a 4-byte length of the uncompressed data; for a
        /// 20-byte input, bytes 16–19 give the output size and bytes 0–15 are decompressed. The
        /// loop stops when the buffer is full or the stream ends, so a short stream leaves the tail
        /// of the result zeroed and surplus output is dropped.
        /// </summary>
        public static byte[] UnZip(byte[] gzBuffer)
        {
            using (var _ms = new MemoryStream())
            {
                // BitConverter reads in the machine's byte order, and an input shorter than four
                // bytes makes it throw.
                int msgLength = BitConverter.ToInt32(gzBuffer, gzBuffer.Length - 4);
                _ms.Write(gzBuffer, 0, gzBuffer.Length - 4);

                byte[] outbuf = new byte[msgLength];
                // Rewound so the GZipStream reads from the start of what was just written.
                _ms.Position = 0;
                using (var gzip = new System.IO.Compression.GZipStream(_ms, System.IO.Compression.CompressionMode.Decompress))
                {
                    int offset = 0;
                    int read;
                    while (offset < outbuf.Length && (read = gzip.Read(outbuf, offset, outbuf.Length - offset)) > 0)
                    {
                        offset += read;
                    }
                }

                return outbuf;
            }
        }

        public void DeleteAssetScanData(Guid relayKey, List<Guid> assetDataIds)
        {
            _echoConfigurationServiceClient.DeleteAssetScanData(relayKey, assetDataIds);
        }

        /// <summary>
        /// Both lists must be non-null, since Select throws on a null source. The version handed to
        /// configMapper is the fallback string unless the client file exists, in which case its
        /// ProductVersion is used. With a null configMapper every asset is sent with a null Config.
        /// </summary>
        public void UpdateConfiguration(Guid relayKey, Guid? agentKey, List<EchoAsset> updatedAssets, List<EchoGroup> updateAssetGroups, Func<Guid?, Guid, string, byte[]> configMapper)
        {

            var version = StringLookup.mx(296308877);
            if (File.Exists(EchoClientPath))
            {
                var fi = FileVersionInfo.GetVersionInfo(EchoClientPath);
                version = fi.ProductVersion;
            }
            var updateAssetGroupInfos = updateAssetGroups.Select(x => new AssetGroupInfo
            {
                Id = x.Id,
                ParentId = x.ParentId,
                Name = x.Name,
                AssetGroupCreationDate = x.AssetGroupCreationDate,
                DeleteOffline = x.DeleteOffline
            }).ToList();

            var updatedAssetInfos = updatedAssets.Select(x=> new AssetInfo
            {
                Id = x.Id,
                AssetGroupId = x.AssetGroupId,
                Determination = x.Determination,
                AssetType = x.AssetType,
                Description = x.Description,
                CreationDate = x.CreationDate,
                IPAddress = x.IPAddress,
                OpSystem = x.OpSystem,
                OpSystemId = x.OpSystemId,
                OpSystemName = x.OpSystemName,
                State = x.State,
                Architecture = x.Architecture,
                MonitorState = x.MonitorState,
                NatState = x.NatState,
                PingState = x.PingState,
                VLANId = x.VLANId,
                Domain = x.Domain,
                WMIState = x.WMIState,
                SNMPState = x.SNMPState,
                AIState = x.AIState,
                ComState = x.ComState,
                HWModelName = x.HWModelName,
                HWManufacturer = x.HWManufacturer,
                HWSerialNumber = x.HWSerialNumber,
                LastSeen = x.LastSeen,
                DefaultCredential = x.DefaultCredential,
                PingStateByAgent = x.PingStateByAgent,
                Config = configMapper?.Invoke(agentKey, x.Id, version)
            }).ToList();

            // Assets and groups are sent together in one call, assets before groups.
            _echoConfigurationServiceClient.UpdateConfiguration(relayKey, updatedAssetInfos, updateAssetGroupInfos);
        }

        public VerifyRelayDto RequestRelayValidation(Guid relayKey, string licenseKey)
        {
            // The RelayAccessibilty cast maps by numeric value, so the service enum and the domain
            // enum must keep matching member values.
            var r = _echoConfigurationServiceClient.VerifyRelay(relayKey, licenseKey);
            // the service returns another type of VerifyRelayDTO, so a mapping is done
            var result = new VerifyRelayDto()
            {
                RelayAccessibility = (PrineMex.Domain.Echo.RelayAccessibilty)r.RelayAccessibilty,
                Message = r.Message,
                AgentKey = r.AgentKey,
            };

            return result;
        }

        public OverrideRelayAccessDto OverrideRelayAccess(Guid relayKey, string licenseKey)
        {
            // The reply is copied field by field into the domain DTO of the same name.
            var r = _echoConfigurationServiceClient.OverrideRelayAccess(relayKey, licenseKey);
            var result = new OverrideRelayAccessDto()
            {
                Message = r.Message,
                OverriddenRelayKey = r.OverriddenRelayKey,
                Success = r.Success,
                AgentKey = r.AgentKey,
            };

            return result;
        }

        public void DisableRelay(Guid relayKey)
        {
            _echoConfigurationServiceClient.DisableRelay(relayKey);
        }

        /// <summary>
        /// Disposing the WCF client closes it, so no service call may follow.
        /// </summary>
        public void Dispose()
        {
            ((IDisposable)_echoConfigurationServiceClient)?.Dispose();
        }
    }
}
