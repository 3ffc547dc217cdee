/*
 * Obtains an OAuth access token for a service account and reuses it through a shared cache. Each
 * call reads the key, the client email and the token endpoint from the account JSON. If the cache
 * holds a token under the email-based key, that token is returned. Otherwise the code signs a
 * one-hour RS256 assertion, exchanges it through the auth API, and stores the token until shortly
 * before it expires.
 */
using Newtonsoft.Json.Linq;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Cryptography;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Extensions.DependencyInjection;
using RenneVik.Caching;
using RenneVik.PushMessage.Firebase.Api;

namespace RenneVik.PushMessage.Firebase;

/// <summary>
/// Google访问令牌提供程序类
/// </summary>
/// <param name="provider"></param>
/// <param name="json"></param>
public class GoogleAccessTokenProvider(IServiceProvider provider, JObject json)
{
    private readonly IAuthApi _api = provider.GetRequiredService<IAuthApi>();
    private readonly ICache _cache = provider.GetRequiredService<ICache>();
    private readonly JObject _serviceAccountJson = json;
    /// <summary>
    /// Putting the client email in the key keeps tokens for different service accounts apart in the
    /// shared cache.
    /// </summary>
    private const string _cacheKeyFormat = "GoogleAccessToken:{0}";

    /// <summary>
    /// 获取访问令牌
    /// </summary>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public async Task<string> GetAccessTokenAsync(CancellationToken cancellationToken = default)
    {
        string result = string.Empty;
        // 1. 构造 JWT（过期时间最长1小时）
        string privateKeyPem = _serviceAccountJson["private_key"]!.ToString();
        // The null-forgiving reads of private_key and client_email throw when either field is
        // absent. This happens even when a cached token exists, because the reads run before the
        // cache lookup.
        string clientEmail = _serviceAccountJson["client_email"]!.ToString();
        string tokenUri = _serviceAccountJson["token_uri"]?.ToString() ?? "https://oauth2.googleapis.com/token";
        string cacheKey = string.Format(_cacheKeyFormat, clientEmail);
        result = await _cache.RetrieveAsync<string>(cacheKey, cancellationToken).ConfigureAwait(false);
        if (result.HasVal())
        {
            return result;
        }
        string jwt = GenerateJwt(clientEmail, privateKeyPem, tokenUri);

        var body = new Dictionary<string, string>
        {
            ["grant_type"] = "urn:ietf:params:oauth:grant-type:jwt-bearer",
            ["assertion"] = jwt
        };

        var contentTokenResponse = await _api.GetAccessTokenAsync(body, cancellationToken).ConfigureAwait(false);

        // A missing response or a blank token raises an exception here, so an empty string is
        // never cached or returned.
        if (contentTokenResponse == null || string.IsNullOrWhiteSpace(contentTokenResponse.AccessToken))
            throw new Exception("获取 Access Token 失败：响应为空或缺少 access_token");
        result = contentTokenResponse.AccessToken!;

        if (result.HasVal())
        {
            // The expiry is set 60 seconds ahead of the reported lifetime, so a token is not
            // handed out just as it lapses. With ExpiresIn 3600, the token stays cached for 3540
            // seconds.
            DateTime expireAt = DateTime.Now.AddSeconds(contentTokenResponse.ExpiresIn - 60);
            await _cache.StoreAsync<string>(cacheKey, result, expireAt, cancellationToken).ConfigureAwait(false);
        }

        return result;
    }

    /// <summary>
    /// 构造 JWT
    /// </summary>
    /// <param name="clientEmail"></param>
    /// <param name="privateKeyPem"></param>
    /// <param name="tokenUri"></param>
    /// <returns></returns>
    private string GenerateJwt(string clientEmail, string privateKeyPem, string tokenUri)
    {
        using var rsa = RSA.Create();
        // The RSA key exists only within this method. WriteToken signs the token before the using
        // scope disposes the key.
        rsa.ImportFromPem(privateKeyPem.AsSpan());

        var now = DateTime.UtcNow;
        // RS256 is the algorithm the jwt-bearer grant expects for service account assertions.
        // Signature providers are not cached, since a cached one would keep this disposed key.
        var header = new JwtHeader(new SigningCredentials(new RsaSecurityKey(rsa), SecurityAlgorithms.RsaSha256)
        {
            CryptoProviderFactory = new CryptoProviderFactory { CacheSignatureProviders = false }
        });
        // The assertion is valid for 60 minutes. Both iat and exp are Unix seconds taken from the
        // same UTC instant, and aud is set to the endpoint that receives the assertion.
        var payload = new JwtPayload
        {
            { "iss", clientEmail },
            { "scope", "https://www.googleapis.com/auth/firebase.messaging" },
            { "aud", tokenUri },
            { "exp", new DateTimeOffset(now.AddMinutes(60)).ToUnixTimeSeconds() },
            { "iat", new DateTimeOffset(now).ToUnixTimeSeconds() }
        };

        var jwt = new JwtSecurityToken(header, payload);
        return new JwtSecurityTokenHandler().WriteToken(jwt);
    }
}
