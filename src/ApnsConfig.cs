using RenneVik;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace RenneVik.PushMessage.Firebase;

/// <summary>
/// FCM V1 ApnsConfig
/// </summary>
public class ApnsConfig : IEntity
{
    /// <summary>
    /// 头信息
    /// </summary>
    [DisplayName("头信息")]
    [Display(Name = "头信息", Description = "APNs 自定义头")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual Dictionary<string, string> Headers { get; set; }

    /// <summary>
    /// 负载对象
    /// </summary>
    [DisplayName("负载对象")]
    [Display(Name = "负载对象", Description = "APNs 负载配置")]
    [JsonPropertyName("payload")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual Apns Apns { get; set; }

    /// <summary>
    /// FCM SDK 功能选项
    /// </summary>
    [DisplayName("FCM SDK 功能选项")]
    [Display(Name = "FCM SDK 功能选项", Description = "iOS 版 FCM SDK 提供的功能选项")]
    [JsonPropertyName("fcm_options")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual FcmOptions Options { get; set; }

    /// <summary>
    /// 用于发送更新的Apple Live Activity令牌。此令牌可以是来自 Apple 的推送令牌或推送启动令牌。要使用 FCM 远程启动、更新或结束实时活动，请构建一个aps payload并将其放置在apns.payload现场。
    /// </summary>
    [DisplayName("Live Activity 令牌")]
    [Display(Name = "Live Activity 令牌", Description = "用于发送更新的Apple Live Activity令牌。此令牌可以是来自 Apple 的推送令牌或推送启动令牌。要使用 FCM 远程启动、更新或结束实时活动，请构建一个aps payload并将其放置在apns.payload现场。")]
    [JsonPropertyName("live_activity_token")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string LiveActivityToken { get; set; }
}
