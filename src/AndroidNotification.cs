using RenneVik;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace RenneVik.PushMessage.Firebase;

/// <summary>
/// FCM V1 AndroidNotification
/// </summary>
public class AndroidNotification : IEntity
{
    /// <summary>
    /// 通知标题
    /// </summary>
    [DisplayName("通知标题")]
    [Display(Name = "通知标题", Description = "通知标题。如果存在，则会覆盖google.firebase.fcm.v1.Notification.title。")]
    [JsonPropertyName("title")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string Title { get; set; }

    /// <summary>
    /// 通知正文
    /// </summary>
    [DisplayName("通知正文")]
    [Display(Name = "通知正文", Description = "通知正文。如果存在，它将覆盖google.firebase.fcm.v1.Notification.body。")]
    [JsonPropertyName("body")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string Body { get; set; }

    /// <summary>
    /// 通知图标
    /// </summary>
    [DisplayName("通知图标")]
    [Display(Name = "通知图标", Description = "通知图标。将通知图标设置为可绘制资源 myicon 的 myicon。如果请求中未发送此键，FCM 将显示应用清单中指定的启动器图标。")]
    [JsonPropertyName("icon")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string Icon { get; set; }

    /// <summary>
    /// 通知图标颜色
    /// </summary>
    [DisplayName("通知图标颜色")]
    [Display(Name = "通知图标颜色", Description = "通知图标颜色，以 #rrggbb 格式表示。")]
    [JsonPropertyName("color")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string Color { get; set; }

    /// <summary>
    /// 设备收到通知时播放的声音
    /// </summary>
    [DisplayName("设备收到通知时播放的声音")]
    [Display(Name = "设备收到通知时播放的声音", Description = "设备收到通知时播放的声音。支持\"default\"或应用内自带的声音资源文件名。声音文件必须位于 /res/raw/ 目录下。")]
    [JsonPropertyName("sound")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string Sound { get; set; }

    /// <summary>
    /// 用于替换通知抽屉中现有通知的标识符
    /// </summary>
    [DisplayName("用于替换通知抽屉中现有通知的标识符")]
    [Display(Name = "用于替换通知抽屉中现有通知的标识符", Description = "用于替换通知抽屉中现有通知的标识符。如果未指定，则每个请求都会创建一个新通知。如果指定了此标识符，并且已显示具有相同标签的通知，则新通知将替换通知抽屉中的现有通知。")]
    [JsonPropertyName("tag")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string Tag { get; set; }

    /// <summary>
    /// 点击行为
    /// </summary>
    [DisplayName("点击行为")]
    [Display(Name = "点击行为", Description = "点击通知后执行的 Intent Action")]
    [JsonPropertyName("click_action")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string ClickAction { get; set; }

    /// <summary>
    /// 用于将正文文本本地化为用户当前语言环境的应用程序字符串资源中的正文字符串键
    /// </summary>
    [DisplayName("用于将正文文本本地化为用户当前语言环境的应用程序字符串资源中的正文字符串键")]
    [Display(Name = "用于将正文文本本地化为用户当前语言环境的应用程序字符串资源中的正文字符串键", Description = "用于将正文文本本地化为用户当前语言环境的应用程序字符串资源中的正文字符串键。有关更多信息，请参阅字符串资源。")]
    [JsonPropertyName("body_loc_key")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string BodyLocKey { get; set; }

    /// <summary>
    /// 用于替换 body_loc_key 中的格式说明符的可变字符串值
    /// </summary>
    [DisplayName("用于替换 body_loc_key 中的格式说明符的可变字符串值，以便将正文文本本地化为用户当前的语言环境")]
    [Display(Name = "用于替换 body_loc_key 中的格式说明符的可变字符串值，以便将正文文本本地化为用户当前的语言环境", Description = "用于替换 body_loc_key 中的格式说明符的可变字符串值，以便将正文文本本地化为用户当前的语言环境。有关更多信息，请参阅\"格式和样式\" 。")]
    [JsonPropertyName("body_loc_args")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string[] BodyLocArgs { get; set; }

    /// <summary>
    /// 用于将标题文本本地化为用户当前语言环境的应用程序字符串资源中的标题字符串键
    /// </summary>
    [DisplayName("用于将标题文本本地化为用户当前语言环境的应用程序字符串资源中的标题字符串键")]
    [Display(Name = "用于将标题文本本地化为用户当前语言环境的应用程序字符串资源中的标题字符串键", Description = "用于将标题文本本地化为用户当前语言环境的应用程序字符串资源中的标题字符串键。有关更多信息，请参阅字符串资源。")]
    [JsonPropertyName("title_loc_key")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string TitleLocKey { get; set; }

    /// <summary>
    /// 用于替换 title_loc_key 中的格式说明符的可变字符串值，以便将标题文本本地化为用户当前的语言环境
    /// </summary>
    [DisplayName("用于替换 title_loc_key 中的格式说明符的可变字符串值，以便将标题文本本地化为用户当前的语言环境")]
    [Display(Name = "用于替换 title_loc_key 中的格式说明符的可变字符串值，以便将标题文本本地化为用户当前的语言环境", Description = "用于替换 title_loc_key 中的格式说明符的可变字符串值，以便将标题文本本地化为用户当前的语言环境。有关更多信息，请参阅\"格式和样式\" 。")]
    [JsonPropertyName("title_loc_args")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string[] TitleLocArgs { get; set; }

    /// <summary>
    /// 通知渠道ID
    /// </summary>
    [DisplayName("通知渠道ID")]
    [Display(Name = "通知渠道ID", Description = "Android 8.0+ 通知渠道标识")]
    [JsonPropertyName("channel_id")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string ChannelId { get; set; }

    /// <summary>
    /// 设置发送给辅助功能服务的"滚动字幕"文本
    /// </summary>
    [DisplayName("设置发送给辅助功能服务的\"滚动字幕\"文本")]
    [Display(Name = "设置发送给辅助功能服务的\"滚动字幕\"文本", Description = "设置发送给辅助功能服务的\"滚动字幕\"文本。在 API 级别 21 之前Lollipop，设置通知首次到达时显示在状态栏中的文本。")]
    [JsonPropertyName("ticker")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string Ticker { get; set; }

    /// <summary>
    /// 粘性通知
    /// </summary>
    [DisplayName("粘性通知")]
    [Display(Name = "粘性通知", Description = "设置为 false 或 unset 时，用户在面板中点击通知后，通知会自动关闭。设置为 true 时，即使用户点击通知，通知也会一直显示。")]
    [JsonPropertyName("sticky")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public virtual bool Sticky { get; set; }

    /// <summary>
    /// 设置通知中事件发生的时间
    /// </summary>
    [DisplayName("设置通知中事件发生的时间")]
    [Display(Name = "设置通知中事件发生的时间", Description = "设置通知中事件发生的时间。面板中的通知将按此时间排序。时间点使用protobuf.Timestamp表示。")]
    [JsonPropertyName("event_time")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual DateTime? EventTime { get; set; }

    /// <summary>
    /// 本地独占通知
    /// </summary>
    [DisplayName("本地独占通知")]
    [Display(Name = "本地独占通知", Description = "设置此通知是否仅与当前设备相关。某些通知可以桥接到其他设备进行远程显示，例如 Wear OS 手表。您可以设置此提示，建议不要桥接到其他设备。请参阅Wear OS 指南。")]
    [JsonPropertyName("local_only")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public virtual bool LocalOnly { get; set; }

    /// <summary>
    /// 通知优先级
    /// </summary>
    [DisplayName("通知优先级")]
    [Display(Name = "通知优先级", Description = "通知优先级枚举值")]
    [JsonIgnore]
    public virtual NotificationPriority Priority { get; set; }

    /// <summary>
    /// 通知优先级
    /// </summary>
    [DisplayName("通知优先级")]
    [Display(Name = "通知优先级", Description = "获取通知优先级的描述字符串")]
    [JsonPropertyName("notification_priority")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string NotificationPriority => Priority.GetDescription();

    /// <summary>
    /// 使用默认通知音
    /// </summary>
    [DisplayName("使用默认通知音")]
    [Display(Name = "使用默认通知音", Description = "如果设置为 true，则使用 Android 框架的默认通知音。默认值在config.xml中指定。")]
    [JsonPropertyName("default_sound")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public virtual bool DefaultSound { get; set; }

    /// <summary>
    /// 使用默认振动模式
    /// </summary>
    [DisplayName("使用默认振动模式")]
    [Display(Name = "使用默认振动模式", Description = "如果设置为 true，则使用 Android 框架的默认振动模式作为通知。默认值在config.xml 文件中指定。如果default_vibrate_timings设置为 true 且vibrate_timings也设置了其他选项，则使用默认值而不是用户指定的值vibrate_timings。")]
    [JsonPropertyName("default_vibrate_timings")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public virtual bool DefaultVibrateTimings { get; set; }

    /// <summary>
    /// 使用默认LED灯光设置
    /// </summary>
    [DisplayName("使用默认LED灯光设置")]
    [Display(Name = "使用默认LED灯光设置", Description = "如果设置为 true，则使用 Android 框架的默认 LED 灯光设置作为通知。默认值在config.xml 文件中指定。如果default_light_settings设置为 true 且也设置了其他选项，则使用light_settings用户指定的值而不是默认值。light_settings")]
    [JsonPropertyName("default_light_settings")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public virtual bool DefaultLightSettings { get; set; }

    /// <summary>
    /// 振动模式设置
    /// </summary>
    [DisplayName("振动模式设置")]
    [Display(Name = "振动模式设置", Description = "设置振动模式。传入一个protobuf.Duration数组来开启或关闭振动器。第一个值表示Duration开启振动器前的等待时间。第二个值表示Duration保持振动器开启的时间。后续值交替表示Duration关闭振动器和开启振动器。如果vibrate_timings设置了 `is` 参数且default_vibrate_timings`is` 设置为`false` true，则使用默认值而不是用户指定的值vibrate_timings。以秒为单位的持续时间，最多可包含九位小数，以\"s\"结尾。例如：\"3.5s\"。")]
    [JsonPropertyName("vibrate_timings")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string[] VibrateTimings { get; set; }

    /// <summary>
    /// 通知可见性
    /// </summary>
    [DisplayName("通知可见性")]
    [Display(Name = "通知可见性", Description = "通知可见性枚举值")]
    [JsonIgnore]
    public virtual Visibility FcmVisibility { get; set; }

    /// <summary>
    /// 通知可见性
    /// </summary>
    [DisplayName("通知可见性")]
    [Display(Name = "通知可见性", Description = "获取通知可见性的描述字符串")]
    [JsonPropertyName("visibility")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string Visibility => FcmVisibility.GetDescription();

    /// <summary>
    /// 通知代表的项目数量
    /// </summary>
    [DisplayName("通知代表的项目数量")]
    [Display(Name = "通知代表的项目数量", Description = "设置此通知代表的项目数量。对于支持徽章显示的启动器，此值可以显示为徽章计数。请参阅\"通知徽章\"。例如，如果您仅使用一个通知来表示多条新消息，但希望此处显示的计数代表新消息的总数，则此设置非常有用。如果设置为零或未指定，则支持徽章显示的系统将使用默认值，即每次收到新通知时，长按菜单中显示的数字递增。")]
    [JsonPropertyName("notification_count")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public virtual int NotificationCount { get; set; }

    /// <summary>
    /// 通知图片URL
    /// </summary>
    [DisplayName("通知图片URL")]
    [Display(Name = "通知图片URL", Description = "包含将在通知中显示的图片的 URL。如果存在，则会覆盖默认设置google.firebase.fcm.v1.Notification.image。")]
    [JsonPropertyName("image")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string Image { get; set; }

    /// <summary>
    /// 通知代理类型
    /// </summary>
    [DisplayName("通知代理类型")]
    [Display(Name = "通知代理类型", Description = "通知代理枚举值")]
    [JsonIgnore]
    public virtual NotificationProxy NotificationProxy { get; set; }

    /// <summary>
    /// 通知代理类型
    /// </summary>
    [DisplayName("通知代理类型")]
    [Display(Name = "通知代理类型", Description = "获取通知代理类型的描述字符串")]
    [JsonPropertyName("proxy")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string Proxy => NotificationProxy.GetDescription();
}
