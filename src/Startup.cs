/*
 * Registers the push services at startup. It reads the Push:FCM section and loads the
 * service-account JSON once, from a path relative to the web or content root. The parsed object is
 * shared by the singleton token provider and the named client's base address.
 */
using RenneVik.PushMessage.Config;
using Newtonsoft.Json.Linq;
using RenneVik.PushMessage.Firebase;
using RenneVik.PushMessage.Firebase.Api;
using Furion;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace RenneVik.PushMessage.Firebase;

/// <summary>
/// FirebaseCloudMessaging服务启动程序
/// </summary>
public class Startup : AppStartup
{
    /// <summary>
    /// 添加服务到Furion来源于Program类启动项
    /// </summary>
    /// <param name="services"></param>
    public void ConfigureServices(IServiceCollection services)
    {
        string envRootPath = App.WebHostEnvironment != null ? App.WebHostEnvironment.WebRootPath : App.HostEnvironment.ContentRootPath;

        FcmConfig config = App.Configuration.GetSection("Push:FCM").Get<FcmConfig>() ?? new();
        // Leading slashes are trimmed so that Path.Combine does not treat the setting as rooted.
        // For example, "/keys/sa.json" becomes keys, separator, sa.json under the root.
        string serviceAccountJsonPath = Path.Combine(envRootPath, config.JsonKeyFilePath.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
        JObject json = JObject.Parse(File.ReadAllText(serviceAccountJsonPath));
        services.AddSingleton(sp => new GoogleAccessTokenProvider(sp, json));
        services.AddTransient<FcmAuthHandler>();
        services.AddHttpClient("FcmApi", (provider, client) =>
        {
            string projectId = json["project_id"]!.ToString();
            // The trailing slash lets relative request paths append after the project segment
            // instead of replacing it.
            client.BaseAddress = new Uri($"https://fcm.googleapis.com/v1/projects/{projectId}/");
        }).AddHttpMessageHandler<FcmAuthHandler>();
    }
}
