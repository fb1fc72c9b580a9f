// Cloud platform stand-in: the cloud service that the scanning service syncs with and that the web console links
// the installation to. On 127.0.0.1 it serves, over plain HTTP (Mono's HttpClient refuses a self-signed
// certificate):
//   POST /oauth/token    tokens: a password grant for an account (the console's sign-in), a client-credentials
//                        grant for a linked installation (the service's M2M token);
//   POST /graphql        the GraphQL operations of the console (sites, createInstallation) and of the service's
//                        cloud agent (see GraphQl.cs);
//   POST /installations/{installKey}/commands   a cloud command (LecCommand JSON) put on the installation's
//                        SQS queue, for the service to take;
//   GET  /installations  the linked installations with their state and the command results they sent back;
//   GET  /version        the lowest scanning server version the platform accepts;
// and over gRPC with TLS (the certificate from --cert/--key): the roundtrip results and the status reports.
// Settings: --http-port (9531), --grpc-port (9532), --cert PEM --key PEM, --sqs URL (http://127.0.0.1:9533/),
// --kinesis URL (http://127.0.0.1:9534/), --stream NAME (the journal stream, created at start; ralvorix-journal),
// --environment NAME (the queue names' prefix; production), --account EMAIL:PASSWORD (repeatable),
// --site NAME (repeatable; "Default site"), --min-version VERSION (0.0.0.0).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Threading.Tasks;
using CloudPlatform;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

var options = new Dictionary<string, List<string>>();
for (int i = 0; i + 1 < args.Length; i += 2)
{
    if (!options.TryGetValue(args[i].TrimStart('-'), out List<string> values)) options[args[i].TrimStart('-')] = values = new List<string>();
    values.Add(args[i + 1]);
}
string Option(string name, string fallback) => options.TryGetValue(name, out List<string> v) ? v.Last() : fallback;

int httpPort = int.Parse(Option("http-port", "9531"));
int grpcPort = int.Parse(Option("grpc-port", "9532"));
var accounts = (options.TryGetValue("account", out List<string> a) ? a : new List<string>())
    .Select(s => s.Split(':', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1], StringComparer.OrdinalIgnoreCase);
var platform = new Platform(accounts, options.TryGetValue("site", out List<string> s) ? s : new List<string> { "Default site" }, Option("environment", "production"));
var queues = new AwsQueues(Option("sqs", "http://127.0.0.1:9533/"), Option("kinesis", "http://127.0.0.1:9534/"));
var graphQl = new GraphQl(platform, queues);
string stream = Option("stream", "ralvorix-journal");
await queues.CreateStreamAsync(stream);

// No configuration files are watched (the machine's inotify instances are shared and few).
var builder = WebApplication.CreateBuilder(new[] { "--hostBuilder:reloadConfigOnChange=false" });
builder.Logging.ClearProviders();
builder.Services.AddGrpc();
builder.Services.AddSingleton(platform);
builder.WebHost.ConfigureKestrel(kestrel =>
{
    kestrel.Listen(IPAddress.Loopback, httpPort, o => o.Protocols = HttpProtocols.Http1);
    var certificate = X509Certificate2.CreateFromPemFile(Option("cert", "localhost.pem"), Option("key", "localhost.key"));
    foreach (IPAddress address in new[] { IPAddress.Loopback, IPAddress.IPv6Loopback })
    {
        kestrel.Listen(address, grpcPort, o =>
        {
            o.Protocols = HttpProtocols.Http2;
            o.UseHttps(certificate);
        });
    }
});
WebApplication app = builder.Build();
app.MapGrpcService<RoundtripReceiver>();
app.MapGrpcService<StatusReceiver>();

app.MapPost("/oauth/token", async (HttpRequest request) =>
{
    Dictionary<string, string> form = request.HasFormContentType
        ? (await request.ReadFormAsync()).ToDictionary(f => f.Key, f => f.Value.ToString())
        : (await JsonSerializer.DeserializeAsync<Dictionary<string, JsonElement>>(request.Body)).ToDictionary(f => f.Key, f => f.Value.ToString());
    string Field(string name) => form.TryGetValue(name, out string value) ? value : null;
    object owner = null;
    if (Field("grant_type") == "password" && Field("username") != null && platform.Accounts.TryGetValue(Field("username"), out string password) && password == Field("password"))
        owner = Field("username");
    else if (Field("grant_type") == "client_credentials")
        owner = platform.ByClient(Field("client_id"), Field("client_secret"));
    Console.WriteLine($"token {Field("grant_type")} for {Field("username") ?? Field("client_id")}: " + (owner == null ? "refused" : "issued"));
    if (owner == null)
        return Results.Json(new { error = "access_denied", error_description = "Wrong credentials." }, statusCode: 401);
    return Results.Json(new { access_token = platform.IssueToken(owner), token_type = "Bearer", expires_in = 86400 });
});

app.MapPost("/graphql", async (HttpRequest request) =>
{
    JsonElement body = await JsonSerializer.DeserializeAsync<JsonElement>(request.Body);
    string query = body.TryGetProperty("query", out JsonElement q) ? q.GetString() : null;
    JsonElement variables = body.TryGetProperty("variables", out JsonElement v) ? v : default;
    return Results.Json(await graphQl.AnswerAsync(query, variables, request.Headers["Ralvorix-Lecagent-ClientKey"], request.Headers.Authorization));
});

app.MapPost("/installations/{installKey:guid}/commands", async (Guid installKey, HttpRequest request) =>
{
    Installation installation = platform.ByKey(installKey);
    if (installation == null)
        return Results.NotFound();
    string command = await new StreamReader(request.Body).ReadToEndAsync();
    string messageId = await queues.SendMessageAsync(installation.QueueUrl, command);
    Console.WriteLine($"command {messageId} queued for installation {installKey}");
    return Results.Json(new { MessageId = messageId });
});

app.MapGet("/installations", () => Results.Json(platform.Installations));
app.MapGet("/version", () => Results.Json(new { Version = Option("min-version", "0.0.0.0") }));

Console.WriteLine($"Cloud platform stand-in: HTTP on 127.0.0.1:{httpPort}, gRPC (TLS) on localhost:{grpcPort}, journal stream {stream}");
await app.RunAsync();
