/*
 * Defines a disposable GraphQL client contract whose query and mutation sends both take a query
 * string and optional cancellation token and asynchronously return a GraphQLResponse.
 */
using System;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using PrineMex.LECServiceAgent.Domain.GraphQL;
using PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response;

namespace PrineMex.LECServiceAgent.Interfaces.ISA
{
	/// <summary>
	/// GraphQL transport; queries and mutations go through separate methods.
	/// </summary>
	public interface IGraphQLClient:IDisposable
	{
		HttpRequestHeaders DefaultRequestHeaders { get; }
		/// <summary>
		/// Has a setter, so callers can replace the options after the client is created.
		/// </summary>
		GraphQLHttpClientOptions Options { get; set; }

		Task<GraphQLResponse> SendQueryAsync(string query, CancellationToken cancellationToken = default);

		Task<GraphQLResponse> SendMutationAsync(string query, CancellationToken cancellationToken = default);
	}
}
