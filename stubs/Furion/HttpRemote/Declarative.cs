// Stand-in for Furion (not served here): the declarative HTTP client, an interface whose methods are
// sent as HTTP requests.
namespace Furion.HttpRemote;

/// <summary>
/// An interface that the start call registers as an HTTP client.
/// </summary>
public interface IHttpDeclarative;

/// <summary>
/// The address under which the interface's relative URLs stand.
/// </summary>
[AttributeUsage(AttributeTargets.Interface)]
public sealed class BaseAddressAttribute(string address) : Attribute
{
    public string Address { get; } = address;
}

/// <summary>
/// The named client of IHttpClientFactory that sends the interface's requests.
/// </summary>
[AttributeUsage(AttributeTargets.Interface)]
public sealed class HttpClientNameAttribute(string name) : Attribute
{
    public string Name { get; } = name;
}

/// <summary>
/// A POST to this URL; {name} is filled from the parameter of that name.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public sealed class PostAttribute(string requestUrl) : Attribute
{
    public string RequestUrl { get; } = requestUrl;
}

/// <summary>
/// The parameter is sent as the JSON body.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
public sealed class JsonBodyAttribute : Attribute;

/// <summary>
/// The parameter, a set of name and value pairs, is sent as a form body.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
public sealed class FormUrlEncodedBodyAttribute : Attribute;
