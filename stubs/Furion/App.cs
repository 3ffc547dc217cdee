// Stand-in for Furion (not served here): the app's settings and environments, and the one start call
// that a host makes.
using System.Reflection;
using Furion.DependencyInjection;
using Furion.HttpRemote;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyModel;
using Microsoft.Extensions.Hosting;

namespace Furion;

/// <summary>
/// The running app, as the start call found it.
/// </summary>
public static class App
{
    public static IConfiguration Configuration { get; private set; } = null!;

    public static IHostEnvironment HostEnvironment { get; private set; } = null!;

    /// <summary>
    /// Null without a web host.
    /// </summary>
    public static IWebHostEnvironment? WebHostEnvironment { get; private set; }

    /// <summary>
    /// Sets App from the host, calls ConfigureServices of each AppStartup in the project's own
    /// assemblies, registers each class marked IScoped or ISingleton for its interfaces, and each
    /// interface deriving IHttpDeclarative as a working HTTP client.
    /// </summary>
    public static IHostApplicationBuilder AddFurion(this IHostApplicationBuilder builder)
    {
        Configuration = builder.Configuration;
        HostEnvironment = builder.Environment;
        WebHostEnvironment = builder.Environment as IWebHostEnvironment;
        IServiceCollection services = builder.Services;
        services.AddHttpClient();

        Type[] types = DependencyContext.Default!.RuntimeLibraries
            .Where(library => library.Type == "project")
            .SelectMany(library => Assembly.Load(new AssemblyName(library.Name)).GetTypes())
            .ToArray();
        foreach (Type type in types.Where(t => t.IsClass && !t.IsAbstract))
        {
            if (type.IsSubclassOf(typeof(AppStartup)))
            {
                type.GetMethod("ConfigureServices", [typeof(IServiceCollection)])
                    ?.Invoke(Activator.CreateInstance(type), BindingFlags.DoNotWrapExceptions, null, [services], null);
            }
            ServiceLifetime? lifetime = typeof(IScoped).IsAssignableFrom(type) ? ServiceLifetime.Scoped
                : typeof(ISingleton).IsAssignableFrom(type) ? ServiceLifetime.Singleton : null;
            if (lifetime is null)
            {
                continue;
            }
            foreach (Type service in type.GetInterfaces().Where(i => i != typeof(IScoped) && i != typeof(ISingleton)))
            {
                services.Add(new ServiceDescriptor(service, type, lifetime.Value));
            }
        }
        foreach (Type api in types.Where(t => t.IsInterface && t != typeof(IHttpDeclarative) && typeof(IHttpDeclarative).IsAssignableFrom(t)))
        {
            services.AddTransient(api, provider => HttpDeclarativeProxy.Create(api, provider));
        }
        return builder;
    }
}
