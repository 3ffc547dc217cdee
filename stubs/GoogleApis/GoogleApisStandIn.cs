// Plain stand-in for Google's sign-in token endpoint and FCM's v1 send endpoint, which can't be
// reached here. It checks what the real ones would refuse, with the service-account key file and the
// registered device tokens of its settings (KeyFile, Devices).
using System.Collections.Concurrent;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Cryptography;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.IdentityModel.Tokens;

namespace GoogleApis;

/// <summary>
/// What the stand-in has issued and delivered.
/// </summary>
public class GoogleApisState
{
    private int _messageCount;

    public ConcurrentDictionary<string, DateTime> AccessTokens { get; } = new();

    /// <summary>
    /// The request bodies of the messages delivered, in order.
    /// </summary>
    public ConcurrentQueue<string> Delivered { get; } = new();

    public int NextMessageNumber() => Interlocked.Increment(ref _messageCount);
}

public static class GoogleApisStandIn
{
    private const string JwtBearerGrant = "urn:ietf:params:oauth:grant-type:jwt-bearer";
    private const string MessagingScope = "https://www.googleapis.com/auth/firebase.messaging";
    private static readonly JsonSerializerOptions _printOptions = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public static WebApplication Build(string[] args)
    {
        WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
        builder.Services.AddSingleton<GoogleApisState>();
        WebApplication app = builder.Build();

        JsonNode key = JsonNode.Parse(File.ReadAllText(Path.Combine(app.Environment.ContentRootPath, app.Configuration["KeyFile"]!)))!;
        var rsa = RSA.Create();
        rsa.ImportFromPem(key["private_key"]!.GetValue<string>());
        string projectId = key["project_id"]!.GetValue<string>();
        string[] devices = app.Configuration.GetSection("Devices").Get<string[]>() ?? [];
        GoogleApisState state = app.Services.GetRequiredService<GoogleApisState>();
        var assertion = new TokenValidationParameters
        {
            ValidIssuer = key["client_email"]!.GetValue<string>(),
            ValidAudience = key["token_uri"]!.GetValue<string>(),
            IssuerSigningKey = new RsaSecurityKey(rsa.ExportParameters(false)),
            ValidAlgorithms = [SecurityAlgorithms.RsaSha256],
            ClockSkew = TimeSpan.Zero
        };

        app.MapPost("/token", async (HttpRequest request) =>
        {
            IFormCollection form = await request.ReadFormAsync();
            if (form["grant_type"] != JwtBearerGrant)
            {
                return InvalidGrant("grant_type must be " + JwtBearerGrant);
            }
            try
            {
                new JwtSecurityTokenHandler().ValidateToken(form["assertion"], assertion, out SecurityToken token);
                if (!(((JwtSecurityToken)token).Payload.GetValueOrDefault("scope") as string ?? "").Split(' ').Contains(MessagingScope))
                {
                    return InvalidGrant("scope must include " + MessagingScope);
                }
            }
            catch (Exception exception)
            {
                return InvalidGrant(exception.Message);
            }

            string accessToken = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
            state.AccessTokens[accessToken] = DateTime.UtcNow.AddSeconds(3600);
            return Results.Json(new { access_token = accessToken, expires_in = 3600, token_type = "Bearer" });
        });

        app.MapPost("/v1/projects/{project}/messages:send", async (string project, HttpRequest request) =>
        {
            string? authorization = request.Headers.Authorization;
            if (authorization is null || !authorization.StartsWith("Bearer ")
                || !state.AccessTokens.TryGetValue(authorization["Bearer ".Length..], out DateTime expiresAt) || expiresAt < DateTime.UtcNow)
            {
                return FcmError(401, "UNAUTHENTICATED", "Request had invalid authentication credentials.");
            }
            if (project != projectId)
            {
                return FcmError(403, "PERMISSION_DENIED", $"Permission denied on project {project}.");
            }
            // Nothing in the message is checked beyond its target, whereas FCM rejects malformed
            // fields with INVALID_ARGUMENT.
            string body = await new StreamReader(request.Body).ReadToEndAsync();
            JsonNode? root = JsonNode.Parse(body);
            JsonNode? message = root?["message"];
            string? token = (string?)message?["token"];
            string? topic = (string?)message?["topic"];
            if ((token is null) == (topic is null))
            {
                return FcmError(400, "INVALID_ARGUMENT", "The message must name exactly one of token and topic.");
            }
            if (token is not null && !devices.Contains(token))
            {
                return FcmError(404, "NOT_FOUND", "Requested entity was not found.", "UNREGISTERED");
            }

            Console.WriteLine(root!.ToJsonString(_printOptions));
            state.Delivered.Enqueue(body);
            // Message IDs here are a running count, whereas FCM issues its own message IDs in this
            // name.
            return Results.Json(new { name = $"projects/{project}/messages/{state.NextMessageNumber()}" });
        });
        return app;
    }

    private static IResult InvalidGrant(string description) =>
        Results.Json(new { error = "invalid_grant", error_description = description }, statusCode: 400);

    private static IResult FcmError(int code, string status, string message, string? errorCode = null)
    {
        var error = new JsonObject { ["code"] = code, ["message"] = message, ["status"] = status };
        if (errorCode is not null)
        {
            error["details"] = new JsonArray(new JsonObject
            {
                ["@type"] = "type.googleapis.com/google.firebase.fcm.v1.FcmError",
                ["errorCode"] = errorCode
            });
        }
        return Results.Json(new JsonObject { ["error"] = error }, statusCode: code);
    }
}
