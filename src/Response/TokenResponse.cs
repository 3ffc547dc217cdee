using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace RenneVik.PushMessage.Firebase.Response;

/// <summary>
/// Token 响应模型
/// </summary>
public class TokenResponse : IResponse
{
    /// <summary>
    /// 访问令牌
    /// </summary>
    [DisplayName("访问令牌")]
    [Display(Name = "访问令牌",Description = "用于调用 FCM API 的 Bearer Token")]
    [JsonPropertyName("access_token")]
    public virtual string AccessToken { get; set; }

    /// <summary>
    /// 有效期（秒）
    /// </summary>
    [DisplayName("有效期（秒）")]
    [Display(Name = "有效期（秒）", Description = "令牌过期时间，通常为3600秒")]
    [JsonPropertyName("expires_in")]
    public virtual int ExpiresIn { get; set; }

    /// <summary>
    /// 令牌类型
    /// </summary>
    [DisplayName("令牌类型")]
    [Display(Name = "令牌类型", Description = "固定为 Bearer")]
    [JsonPropertyName("token_type")]
    public string TokenType { get; set; }
}
