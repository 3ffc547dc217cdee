using RenneVik;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace RenneVik.PushMessage.Firebase;

/// <summary>
/// FCM V1 AndroidConfig
/// </summary>
public class AndroidConfig : IEntity
{
    /// <summary>
    /// 用于标识可折叠消息组的标识符
    /// </summary>
    [DisplayName("用于标识可折叠消息组的标识符")]
    [Display(Name = "用于标识可折叠消息组的标识符", Description = "用于标识可折叠消息组的标识符，以便在恢复发送时仅发送最后一条消息。任何时候最多允许 4 个不同的折叠键。")]
    [JsonPropertyName("collapse_key")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string CollapseKey { get; set; }

    /// <summary>
    /// 优先级
    /// </summary>
    [DisplayName("优先级")]
    [Display(Name = "优先级", Description = "推送优先级")]
    [JsonPropertyName("priority")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string Priority { get => MessagePriority.ToString().ToLower(); }

    /// <summary>
    /// 优先级
    /// </summary>
    [DisplayName("优先级")]
    [Display(Name = "优先级", Description = "推送优先级")]
    [JsonIgnore]
    public virtual MessagePriority MessagePriority { get; set; }

    /// <summary>
    /// 设备离线时
    /// </summary>
    [DisplayName("设备离线时")]
    [Display(Name = "设备离线时", Description = "设备离线时，消息应在 FCM 存储中保留多长时间（以秒为单位）")]
    [JsonPropertyName("ttl")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string TimeToLive { get; set; }

    /// <summary>
    /// 要接收消息
    /// </summary>
    [DisplayName("要接收消息")]
    [Display(Name = "要接收消息", Description = "要接收消息，注册令牌必须与应用程序的包名匹配。")]
    [JsonPropertyName("restricted_package_name")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string RestrictedPackageName { get; set; }

    /// <summary>
    /// 任意键/值有效负载
    /// </summary>
    [DisplayName("任意键/值有效负载")]
    [Display(Name = "任意键/值有效负载", Description = "任意键/值有效负载。如果存在，它将覆盖默认设置google.firebase.fcm.v1.Message.data")]
    [JsonPropertyName("data")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual Dictionary<string, string> Data { get; set; }

    /// <summary>
    /// 通知配置
    /// </summary>
    [DisplayName("通知配置")]
    [Display(Name = "通知配置", Description = "Android 通知详细配置")]
    [JsonPropertyName("notification")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual AndroidNotification Notification { get; set; }

    /// <summary>
    /// 功能选项
    /// </summary>
    [DisplayName("功能选项")]
    [Display(Name = "功能选项", Description = "FCM SDK for Android 提供的功能选项")]
    [JsonPropertyName("fcm_options")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual FcmOptions Options { get; set; }

    /// <summary>
    /// 是否允许在设备处于直接启动模式时向应用程序发送消息
    /// </summary>
    [DisplayName("是否允许在设备处于直接启动模式时向应用程序发送消息")]
    [Display(Name = "是否允许在设备处于直接启动模式时向应用程序发送消息", Description = "如果设置为 true，则允许在设备处于直接启动模式时向应用程序发送消息。")]
    [JsonPropertyName("direct_boot_ok")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public virtual bool DirectBootOk { get; set; }

    /// <summary>
    /// 是否允许在设备处于带宽受限模式时向应用发送消息
    /// </summary>
    [DisplayName("是否允许在设备处于带宽受限模式时向应用发送消息")]
    [Display(Name = "是否允许在设备处于带宽受限模式时向应用发送消息", Description = "如果设置为 true，则允许在设备处于直接启动模式时向应用程序发送消息。")]
    [JsonPropertyName("bandwidth_constrained_ok")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public virtual bool BandwidthConstrainedOk { get; set; }

    /// <summary>
    /// 是否当设备连接到受限卫星网络时，消息将允许发送到该应用
    /// </summary>
    [DisplayName("是否当设备连接到受限卫星网络时，消息将允许发送到该应用")]
    [Display(Name = "是否当设备连接到受限卫星网络时，消息将允许发送到该应用", Description = "如果设置为 true，则当设备连接到受限卫星网络时，消息将允许发送到该应用。")]
    [JsonPropertyName("restricted_satellite_ok")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public virtual bool RestrictedSatelliteOk { get; set; }
}
