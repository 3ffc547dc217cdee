using RenneVik;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace RenneVik.PushMessage.Firebase;

/// <summary>
/// FCM V1 Notification
/// </summary>
public class Notification : IEntity
{
    /// <summary>
    /// 通知标题
    /// </summary>
    [DisplayName("通知标题")]
    [Display(Name = "通知标题", Description = "通知的标题")]
    [JsonPropertyName("title")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string Title { get; set; }

    /// <summary>
    /// 通知正文
    /// </summary>
    [DisplayName("通知正文")]
    [Display(Name = "通知正文", Description = "通知的正文文本")]
    [JsonPropertyName("body")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string Body { get; set; }
}
