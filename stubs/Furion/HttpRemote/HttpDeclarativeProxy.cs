// Stand-in for Furion (not served here): the proxy that makes a declarative interface a real HTTP
// client.
using System.Net.Http.Json;
using System.Reflection;
using System.Text.Json;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Furion.HttpRemote;

/// <summary>
/// Sends each call of a declarative interface through IHttpClientFactory and reads the response body
/// as JSON into the method's result, whatever the status code. The setting HttpRemote:Hosts:&lt;host&gt;
/// sends the calls for that host to another base address.
/// </summary>
public class HttpDeclarativeProxy : DispatchProxy
{
    private static readonly MethodInfo _postAsync = typeof(HttpDeclarativeProxy).GetMethod(nameof(PostAsync), BindingFlags.Instance | BindingFlags.NonPublic)!;
    private IHttpClientFactory _clientFactory = null!;
    private IConfiguration _configuration = null!;

    internal static object Create(Type api, IServiceProvider provider)
    {
        var proxy = (HttpDeclarativeProxy)DispatchProxy.Create(api, typeof(HttpDeclarativeProxy));
        proxy._clientFactory = provider.GetRequiredService<IHttpClientFactory>();
        proxy._configuration = provider.GetRequiredService<IConfiguration>();
        return proxy;
    }

    protected override object? Invoke(MethodInfo? method, object?[]? args)
    {
        // Every method returns Task<T>.
        Type resultType = method!.ReturnType.GetGenericArguments()[0];
        // This stub sends every method as a POST whatever its attribute; Furion's declarative
        // client takes the verb from the method's attribute.
        return _postAsync.MakeGenericMethod(resultType).Invoke(this, [method, args]);
    }

    private async Task<T?> PostAsync<T>(MethodInfo method, object?[] args)
    {
        Type api = method.DeclaringType!;
        string url = method.GetCustomAttribute<PostAttribute>()!.RequestUrl;
        HttpContent? content = null;
        CancellationToken cancellationToken = default;
        ParameterInfo[] parameters = method.GetParameters();
        for (int i = 0; i < parameters.Length; i++)
        {
            if (args[i] is CancellationToken token)
            {
                cancellationToken = token;
            }
            else if (parameters[i].IsDefined(typeof(JsonBodyAttribute)))
            {
                content = JsonContent.Create(args[i], parameters[i].ParameterType, options: JsonSerializerOptions.Web);
            }
            else if (parameters[i].IsDefined(typeof(FormUrlEncodedBodyAttribute)))
            {
                content = new FormUrlEncodedContent((IEnumerable<KeyValuePair<string, string>>)args[i]!);
            }
            else
            {
                url = url.Replace($"{{{parameters[i].Name}}}", Uri.EscapeDataString(args[i]?.ToString() ?? string.Empty));
            }
        }

        Uri uri = url.Contains("://") ? new Uri(url)
            : new Uri(new Uri(api.GetCustomAttribute<BaseAddressAttribute>()!.Address.TrimEnd('/') + "/"), url);
        if (_configuration[$"HttpRemote:Hosts:{uri.Host}"] is string target)
        {
            var to = new Uri(target);
            uri = new UriBuilder(uri) { Scheme = to.Scheme, Host = to.Host, Port = to.Port }.Uri;
        }

        HttpClient client = _clientFactory.CreateClient(api.GetCustomAttribute<HttpClientNameAttribute>()?.Name ?? string.Empty);
        using HttpResponseMessage response = await client.PostAsync(uri, content, cancellationToken);
        return await response.Content.ReadFromJsonAsync<T>(JsonSerializerOptions.Web, cancellationToken);
    }
}
