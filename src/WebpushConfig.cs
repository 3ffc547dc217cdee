using RenneVik;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace RenneVik.PushMessage.Firebase;

/// <summary>
/// FCM V1 WebpushConfig
/// </summary>
public class WebpushConfig : IEntity
{
    /// <summary>
    /// 头信息
    /// </summary>
    [DisplayName("头信息")]
    [Display(Name = "头信息", Description = "Webpush 协议中定义的 HTTP 头，例如 TTL")]
    [JsonPropertyName("headers")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual Dictionary<string, string> Headers { get; set; }

    /// <summary>
    /// 任意键/值有效负载
    /// </summary>
    [DisplayName("任意键/值有效负载")]
    [Display(Name = "任意键/值有效负载", Description = "任意键/值有效负载。如果存在，它将覆盖google.firebase.fcm.v1.Message.data")]
    [JsonPropertyName("data")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual Dictionary<string, string> Data { get; set; }

    /// <summary>
    /// Web 通知选项
    /// </summary>
    [DisplayName("Web 通知选项")]
    [Display(Name = "Web 通知选项", Description = "Web 通知选项（JSON 对象），支持 Web Notification API 中的实例属性")]
    [JsonPropertyName("notification")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual object Notification { get; set; }
}
