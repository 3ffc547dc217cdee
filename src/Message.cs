using RenneVik;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace RenneVik.PushMessage.Firebase;

/// <summary>
/// FCM V1 Message
/// </summary>
public class Message : IEntity
{
    /// <summary>
    /// 设备令牌
    /// </summary>
    [DisplayName("设备令牌")]
    [Display(Name = "设备令牌", Description = "要将消息发送到的注册令牌")]
    [JsonPropertyName("token")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string Token { get; set; }

    /// <summary>
    /// 主题
    /// </summary>
    [DisplayName("主题")]
    [Display(Name = "主题", Description = "要将消息发送到的主题名称，例如\"weather\"。注意：不应提供\"/topics/\"前缀。")]
    [JsonPropertyName("topic")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string Topic { get; set; }

    /// <summary>
    /// 通知
    /// </summary>
    [DisplayName("通知")]
    [Display(Name = "通知", Description = "在所有平台上使用的基本通知模板")]
    [JsonPropertyName("notification")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual Notification Notification { get; set; }

    /// <summary>
    /// Android 配置
    /// </summary>
    [DisplayName("Android 配置")]
    [Display(Name = "Android 配置", Description = "通过 FCM 连接服务器发送的消息的 Android 专用选项")]
    [JsonPropertyName("android")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual AndroidConfig Android { get; set; }

    /// <summary>
    /// APNs 配置
    /// </summary>
    [DisplayName("APNs 配置")]
    [Display(Name = "APNs 配置", Description = "Apple 推送通知服务专用选项")]
    [JsonPropertyName("apns")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual ApnsConfig Apns { get; set; }

    /// <summary>
    /// Webpush 配置
    /// </summary>
    [DisplayName("Webpush 配置")]
    [Display(Name = "Webpush 配置", Description = "Webpush 协议选项")]
    [JsonPropertyName("webpush")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual WebpushConfig Webpush { get; set; }

    /// <summary>
    /// 任意键/值有效负载
    /// </summary>
    [DisplayName("任意键/值有效负载")]
    [Display(Name = "任意键/值有效负载", Description = "任意键/值有效负载，键和值都必须是字符串")]
    [JsonPropertyName("data")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual Dictionary<string, string> Data { get; set; }
}
