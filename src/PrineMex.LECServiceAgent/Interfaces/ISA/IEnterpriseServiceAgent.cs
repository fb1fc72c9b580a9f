/*
 * Contract for calls to the enterprise service through a GraphQL client. CreateClient builds the
 * client from a URL, and every other method takes that client plus the cloud configuration. The
 * methods read and update the installation; unlink, unsync and resync it; fetch license tokens and
 * dynamic credentials; check for newer credentials after a given time; and read the progress of
 * the initial push.
 */
using System;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Domain.Enterprise;

namespace PrineMex.LECServiceAgent.Interfaces.ISA
{
	public interface IEnterpriseServiceAgent
	{
		IGraphQLClient CreateClient(string url);

		LecReadInstallation ReadInstallation(IGraphQLClient client, CloudConfiguration cloudConfig);

		LecReadInstallation UpdateInstallation(IGraphQLClient client, string fqdn, CloudConfiguration cloudConfig);

		LecRequest UnlinkInstallation(IGraphQLClient client, CloudConfiguration cloudConfig, bool removeData = false,
																	string trackId = null);

		LecRequest UnsyncInstallation(IGraphQLClient client, CloudConfiguration cloudConfig, Guid trackId);

		LecResyncInstallation ResyncInstallation(IGraphQLClient client, CloudConfiguration cloudConfig, Guid trackId);

		LecLicenseToken GetLicenseToken(IGraphQLClient client, CloudConfiguration cloudConfig, bool isRefresh);

		LecDynamicCredentials RetrieveDynamicCredentials(IGraphQLClient client, CloudConfiguration cloudConfig);

		LecLastChanged NewDynamicCredentialsAvailable(IGraphQLClient client, CloudConfiguration cloudConfig,
																									DateTime? lastChanged);

		LecInitialPushProgress InitialPushProgress(IGraphQLClient client, CloudConfiguration cloudConfig);
	}
}
