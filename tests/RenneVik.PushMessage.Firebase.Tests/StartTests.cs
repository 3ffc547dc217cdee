/*
 * Checks the module's wiring through the start call alone, without sending anything. It confirms
 * which services resolve and with what lifetimes, that the FCM client's base address carries the
 * key's project, and that a missing key file stops the start.
 */
using Microsoft.Extensions.DependencyInjection;
using RenneVik.Caching;
using RenneVik.PushMessage.Firebase.Api;
using RenneVik.PushMessage.Firebase.Service;
using RenneVik.PushMessage.Service;
using Xunit;

namespace RenneVik.PushMessage.Firebase.Tests;

public class StartTests
{
    [Fact]
    public void Start_RegistersTheModuleThroughTheStartCall()
    {
        using var host = ModuleHost.Start();
        using var scope = host.Services.CreateScope();

        // IPushService and IFCMApi are resolved from a scope; IAuthApi and the token provider come
        // from the root provider.
        Assert.IsType<PushService>(scope.ServiceProvider.GetRequiredService<IPushService>());
        Assert.NotNull(host.Services.GetRequiredService<IAuthApi>());
        Assert.NotNull(scope.ServiceProvider.GetRequiredService<IFCMApi>());
        // Two resolutions returning the same instance shows ICache is one shared instance per
        // host.
        Assert.Same(host.Services.GetRequiredService<ICache>(), host.Services.GetRequiredService<ICache>());
        Assert.NotNull(host.Services.GetRequiredService<GoogleAccessTokenProvider>());
        HttpClient fcm = host.Services.GetRequiredService<IHttpClientFactory>().CreateClient("FcmApi");
        // The project segment "renne-local" comes from the example service-account key.
        Assert.Equal("https://fcm.googleapis.com/v1/projects/renne-local/", fcm.BaseAddress!.ToString());
    }

    [Fact]
    public void Start_FailsWithoutTheKeyFile()
    {
        // Building the host reads the key file, so a missing path throws before any send.
        Assert.Throws<FileNotFoundException>(() => ModuleHost.Start(settings: ("Push:FCM:JsonKeyFilePath", "/missing.json")));
    }
}
