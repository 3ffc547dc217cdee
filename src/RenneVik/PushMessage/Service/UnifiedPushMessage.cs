using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using RenneVik.Enums;

namespace RenneVik.PushMessage.Service;

/// <summary>
/// 统一推送消息
/// </summary>
public class UnifiedPushMessage : IEntity
{
    /// <summary>
    /// 设备令牌
    /// </summary>
    [DisplayName("设备令牌")]
    [Display(Name = "设备令牌", Description = "单个目标设备的令牌，优先于设备列表和主题")]
    [JsonPropertyName("deviceToken")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string DeviceToken { get; set; }

    /// <summary>
    /// 设备令牌列表
    /// </summary>
    [DisplayName("设备令牌列表")]
    [Display(Name = "设备令牌列表", Description = "多个目标设备的令牌，逐个并行推送")]
    [JsonPropertyName("deviceTokens")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual List<string> DeviceTokens { get; set; }

    /// <summary>
    /// 主题
    /// </summary>
    [DisplayName("主题")]
    [Display(Name = "主题", Description = "目标主题名称")]
    [JsonPropertyName("topic")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string Topic { get; set; }

    /// <summary>
    /// 标题
    /// </summary>
    [DisplayName("标题")]
    [Display(Name = "标题", Description = "通知标题")]
    [JsonPropertyName("title")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string Title { get; set; }

    /// <summary>
    /// 正文
    /// </summary>
    [DisplayName("正文")]
    [Display(Name = "正文", Description = "通知正文")]
    [JsonPropertyName("body")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string Body { get; set; }

    /// <summary>
    /// 通知渠道ID
    /// </summary>
    [DisplayName("通知渠道ID")]
    [Display(Name = "通知渠道ID", Description = "Android 通知渠道，空或default时为fcm_default_channel")]
    [JsonPropertyName("channelId")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string ChannelId { get; set; }

    /// <summary>
    /// 点击行为
    /// </summary>
    [DisplayName("点击行为")]
    [Display(Name = "点击行为", Description = "点击通知后执行的 Intent Action")]
    [JsonPropertyName("clickAction")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string ClickAction { get; set; }

    /// <summary>
    /// 自定义数据
    /// </summary>
    [DisplayName("自定义数据")]
    [Display(Name = "自定义数据", Description = "简单类型按文本发送，其他值按JSON发送")]
    [JsonPropertyName("customData")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual Dictionary<string, object> CustomData { get; set; }

    /// <summary>
    /// 消息类型
    /// </summary>
    [DisplayName("消息类型")]
    [Display(Name = "消息类型", Description = "通知、数据或通知+数据")]
    [JsonPropertyName("messageType")]
    public virtual PushMessageType MessageType { get; set; }

    /// <summary>
    /// 优先级
    /// </summary>
    [DisplayName("优先级")]
    [Display(Name = "优先级", Description = "1为高优先级，其他为普通")]
    [JsonPropertyName("priority")]
    public virtual int Priority { get; set; }

    /// <summary>
    /// 声音
    /// </summary>
    [DisplayName("声音")]
    [Display(Name = "声音", Description = "通知提示音")]
    [JsonPropertyName("sound")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string Sound { get; set; }

    /// <summary>
    /// 徽章数字
    /// </summary>
    [DisplayName("徽章数字")]
    [Display(Name = "徽章数字", Description = "在应用图标上显示的徽章数字")]
    [JsonPropertyName("badge")]
    public virtual int Badge { get; set; }

    /// <summary>
    /// 存活时间
    /// </summary>
    [DisplayName("存活时间")]
    [Display(Name = "存活时间", Description = "Webpush TTL 头的值（秒）")]
    [JsonPropertyName("timeToLive")]
    public virtual int TimeToLive { get; set; }
}
