// The host's part, as the back end's Furion host would play it: the start call, a scope, IPushService.
// Usage: dotnet run --project example -- send|topic|broadcast path/to/message.json [--Setting:Key=value]
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using Furion;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using RenneVik.PushMessage.Service;

HostApplicationBuilder builder = Host.CreateApplicationBuilder(new HostApplicationBuilderSettings
{
    Args = args.Skip(2).ToArray(),
    ContentRootPath = AppContext.BaseDirectory
});
builder.AddFurion();
using IHost host = builder.Build();
using IServiceScope scope = host.Services.CreateScope();
IPushService push = scope.ServiceProvider.GetRequiredService<IPushService>();

UnifiedPushMessage message = JsonSerializer.Deserialize<UnifiedPushMessage>(File.ReadAllText(args[1]), JsonSerializerOptions.Web);
// JSON strings arrive as JsonElement; hand them on as the strings a caller's own code would pass.
message.CustomData = message.CustomData?.ToDictionary(item => item.Key,
    item => item.Value is JsonElement { ValueKind: JsonValueKind.String } text ? text.GetString() : item.Value);

PushResult result = args[0] switch
{
    "send" => await push.SendAsync(message),
    "topic" => await push.SendTopicAsync(message),
    "broadcast" => await push.SendBroadcastAsync(message),
    _ => throw new ArgumentException("The first argument is send, topic or broadcast.")
};
Console.WriteLine(JsonSerializer.Serialize(result, new JsonSerializerOptions(JsonSerializerOptions.Web)
{
    WriteIndented = true,
    Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
    Converters = { new JsonStringEnumConverter() }
}));
