using Furion;
using GoogleApis;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Xunit;

// App is static, as in Furion: one start at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenneVik.PushMessage.Firebase.Tests;

/// <summary>
/// Starts the module as the example does, with the example's settings and key, and with the Google
/// hosts pointed at <paramref name="standIn"/>.
/// </summary>
public static class ModuleHost
{
    public static IHost Start(string standIn = "http://127.0.0.1:9", params (string Key, string Value)[] settings)
    {
        HostApplicationBuilder builder = Host.CreateApplicationBuilder(new HostApplicationBuilderSettings { ContentRootPath = AppContext.BaseDirectory });
        Dictionary<string, string> values = settings.ToDictionary(setting => setting.Key, setting => setting.Value);
        values["HttpRemote:Hosts:oauth2.googleapis.com"] = standIn;
        values["HttpRemote:Hosts:fcm.googleapis.com"] = standIn;
        builder.Configuration.AddInMemoryCollection(values);
        builder.AddFurion();
        return builder.Build();
    }
}

/// <summary>
/// The Google APIs stand-in on a free loopback port, with device-a and device-b registered.
/// </summary>
public sealed class StandIn : IAsyncLifetime
{
    public WebApplication App { get; private set; } = null!;

    public GoogleApisState State => App.Services.GetRequiredService<GoogleApisState>();

    public string Address => App.Urls.First();

    public Task InitializeAsync()
    {
        App = GoogleApisStandIn.Build(["--urls", "http://127.0.0.1:0", "--KeyFile", Path.Combine(AppContext.BaseDirectory, "service-account.json"),
            "--Devices:0", "device-a", "--Devices:1", "device-b", "--Logging:LogLevel:Default", "Warning"]);
        return App.StartAsync();
    }

    public Task DisposeAsync() => App.DisposeAsync().AsTask();
}
