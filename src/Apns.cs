using RenneVik;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace RenneVik.PushMessage.Firebase;

/// <summary>
/// FCM V1 Apns
/// </summary>
public class Apns : IEntity
{
    /// <summary>
    /// 提醒内容
    /// </summary>
    [DisplayName("提醒内容")]
    [Display(Name = "提醒内容", Description = "通知提醒信息")]
    [JsonPropertyName("alert")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual object Alert { get; set; }

    /// <summary>
    /// 声音
    /// </summary>
    [DisplayName("声音")]
    [Display(Name = "声音", Description = "通知提示音")]
    [JsonPropertyName("sound")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string Sound { get; set; }

    /// <summary>
    /// 后台通知标志
    /// </summary>
    [DisplayName("后台通知标志")]
    [Display(Name = "后台通知标志", Description = "后台通知标志。要执行静默后台更新，请指定该值1，并且不要在有效负载中包含")]
    [JsonPropertyName("content-available")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public virtual int ContentAvailable { get; set; }

    /// <summary>
    /// 在应用图标上显示的徽章数字
    /// </summary>
    [DisplayName("在应用图标上显示的徽章数字")]
    [Display(Name = "在应用图标上显示的徽章数字", Description = "在应用图标上显示的徽章数字。0如有需要，可指定是否移除当前徽章。")]
    [JsonPropertyName("badge")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public virtual int Badge { get; set; }
}
