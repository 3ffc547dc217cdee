using Furion.HttpRemote;
using System.Threading.Tasks;
using RenneVik.PushMessage.Firebase.Response;

namespace RenneVik.PushMessage.Firebase.Api;

/// <summary>
/// Firebase 认证客户端
/// </summary>
[BaseAddress("https://oauth2.googleapis.com")]
public interface IAuthApi : IHttpDeclarative
{
    /// <summary>
    /// 获取访问令牌
    /// </summary>
    [Post("token")]
    Task<TokenResponse> GetAccessTokenAsync([FormUrlEncodedBody] Dictionary<string, string> formData, CancellationToken cancellationToken = default);
}
