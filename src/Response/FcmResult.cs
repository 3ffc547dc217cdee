using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace RenneVik.PushMessage.Firebase.Response;

/// <summary>
/// FCM单个设备结果
/// </summary>
public class FcmResult : IResponse
{
    /// <summary>
    /// 消息ID
    /// </summary>
    [DisplayName("消息ID")]
    [Display(Name = "消息ID", Description = "推送成功时的消息ID")]
    [JsonPropertyName("message_id")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string MessageId { get; set; }

    /// <summary>
    /// 规范注册令牌
    /// </summary>
    [DisplayName("规范注册令牌")]
    [Display(Name = "规范注册令牌", Description = "设备的规范注册令牌，应替换原令牌")]
    [JsonPropertyName("registration_id")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string RegistrationId { get; set; }

    /// <summary>
    /// 错误
    /// </summary>
    [DisplayName("错误")]
    [Display(Name = "错误", Description = "推送失败时的错误代码")]
    [JsonPropertyName("error")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string Error { get; set; }
}
