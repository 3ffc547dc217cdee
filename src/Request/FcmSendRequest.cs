using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using RenneVik.Extensions;

namespace RenneVik.PushMessage.Firebase.Request;

/// <summary>
/// FCM 发送消息请求
/// </summary>
public class FcmSendRequest : IRequest
{
    /// <summary>
    /// 仅验证（用于测试）
    /// </summary>
    [DisplayName("仅验证")]
    [Display(Name = "仅验证", Description = "用于测试请求但不实际发送消息的标志。当设置为true时，系统会验证请求的有效性但不会真正发送消息到设备")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    [JsonPropertyName("validate_only")]
    public virtual bool ValidateOnly { get; set; }

    /// <summary>
    /// 消息对象
    /// </summary>
    [DisplayName("消息对象")]
    [Display(Name = "消息对象", Description = "包含通知、数据、目标等信息")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    [JsonPropertyName("message")]
    public virtual Message Message { get; set; }
}
