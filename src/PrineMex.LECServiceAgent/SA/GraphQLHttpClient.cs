/*
 * Wraps a GraphQL endpoint behind query and mutation calls that all post through one
 * GraphQLHttpHandler, which is built once in the constructor. The string and Uri constructors feed
 * into the options-based ones. Every constructor runs CheckOptions before the handler is created,
 * so at construction the handler never gets options that lack an endpoint, serializer settings,
 * message handler or media type. Endpoint, Options and DefaultRequestHeaders read and write
 * through the handler and keep no copy of their own. Dispose passes straight to the handler.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using PrineMex.LECServiceAgent.Domain.GraphQL;
using PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response;
using PrineMex.LECServiceAgent.Interfaces.ISA;
namespace PrineMex.LECServiceAgent.SA
{
	using Domain.GraphQL.Common;

    public class GraphQLHttpClient : IGraphQLClient, IDisposable
    {

        /// <summary>
        /// Holds the options and the HttpClient, and does the posting. It is internal, so code in
        /// the same assembly can reach it directly.
        /// </summary>
        internal readonly GraphQLHttpHandler _graphQLHttpHandler;

        /// <summary>
        /// new Uri throws on a null or malformed string before any options object exists.
        /// </summary>
        public GraphQLHttpClient(string endPoint) : this(new Uri(endPoint))
        {
        }

        /// <summary>
        /// Only EndPoint is set here, so this passes CheckOptions only if GraphQLHttpClientOptions
        /// gives the other checked members non-null defaults.
        /// </summary>
        public GraphQLHttpClient(Uri endPoint) : this(new GraphQLHttpClientOptions
        {
            EndPoint = endPoint
        })
        {

        }

        public GraphQLHttpClient(string endPoint, GraphQLHttpClientOptions options)
            : this(new Uri(endPoint), options)
        {
        }

        public GraphQLHttpClient(Uri endPoint, GraphQLHttpClientOptions options)
        {
            // The endpoint argument is applied before validation, so options.EndPoint need not
            // be set beforehand.
            // This writes into the caller's options object, so any other client sharing that
            // instance sees the new endpoint too.
            (options ?? throw new ArgumentNullException(nameof(options))).EndPoint = endPoint ?? throw new ArgumentNullException(nameof(endPoint));
            CheckOptions(options);
            _graphQLHttpHandler = new GraphQLHttpHandler(options);
        }

        public GraphQLHttpClient(GraphQLHttpClientOptions options)
        {
            CheckOptions(options);
            _graphQLHttpHandler = new GraphQLHttpHandler(options);
        }

        /// <summary>
        /// Passes the given HttpClient to the handler along with the options.
        /// </summary>
        internal GraphQLHttpClient(GraphQLHttpClientOptions options, HttpClient httpClient)
        {
            CheckOptions(options);
            _graphQLHttpHandler = new GraphQLHttpHandler(options, httpClient);
        }

        public HttpRequestHeaders DefaultRequestHeaders => _graphQLHttpHandler.HttpClient.DefaultRequestHeaders;

        /// <summary>
        /// Setting this writes into the handler's options object, which the caller may also hold.
        /// </summary>
        public Uri EndPoint { get => Options.EndPoint; set => Options.EndPoint = value; }

        public GraphQLHttpClientOptions Options
        {
            get => _graphQLHttpHandler.Options;
            // The setter does not run CheckOptions, so a null or incomplete options object is
            // accepted here.
            set => _graphQLHttpHandler.Options = value;
        }

        /// <summary>
        /// Checks run in a fixed order and throw ArgumentNullException on the first null, named
        /// after that member. A null options object is reported before any of its members are read.
        /// </summary>
        private void CheckOptions(GraphQLHttpClientOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            if (options.EndPoint == null)
            {
                throw new ArgumentNullException(nameof(options.EndPoint));
            }

            if (options.JsonSerializerSettings == null)
            {
                throw new ArgumentNullException(nameof(options.JsonSerializerSettings));
            }

            if (options.HttpMessageHandler == null)
            {
                throw new ArgumentNullException(nameof(options.HttpMessageHandler));
            }

            if (options.MediaType == null)
            {
                throw new ArgumentNullException(nameof(options.MediaType));
            }
        }

        public Task<GraphQLResponse> SendQueryAsync(
            string query,
            CancellationToken cancellationToken)
        {
            // Wraps the raw text in a GraphQLRequest and passes it to the request overload.
            return SendQueryAsync(new GraphQLRequest(query), cancellationToken);
        }

        public Task<GraphQLResponse> SendQueryAsync(
            GraphQLRequest request,
            CancellationToken cancellationToken)
        {
            return _graphQLHttpHandler.PostAsync(request, cancellationToken);
        }

        public Task<GraphQLResponse> SendMutationAsync(
            string query,
            CancellationToken cancellationToken)
        {
            return SendMutationAsync(new GraphQLRequest(query), cancellationToken);
        }

        public Task<GraphQLResponse> SendMutationAsync(
            GraphQLRequest request,
            CancellationToken cancellationToken)
        {
            // Same call as the query path: the handler sends both kinds as one POST, and the split
            // only names the intent.
            return _graphQLHttpHandler.PostAsync(request, cancellationToken);
        }

        public void Dispose()
        {
            // The handler owns the underlying HTTP resources, so a disposed client must not be
            // used again.
            _graphQLHttpHandler.Dispose();
        }
    }
}
