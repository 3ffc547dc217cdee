using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace RenneVik.PushMessage.Firebase;

/// <summary>
/// FCM消息选项类
/// </summary>
public class FcmOptions : IEntity
{
    /// <summary>
    /// 与消息分析数据关联的标签
    /// </summary>
    [DisplayName("与消息分析数据关联的标签")]
    [Display(Name = "与消息分析数据关联的标签", Description = "与消息分析数据关联的标签。")]
    [JsonPropertyName("analytics_label")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string? AnalyticsLabel { get; set; }

}
