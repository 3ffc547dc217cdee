using RenneVik;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace RenneVik.PushMessage.Firebase;

/// <summary>
/// 字段违规信息类
/// </summary>
public class FieldViolation : IEntity
{
    /// <summary>
    /// 字段
    /// </summary>
    [DisplayName("违规字段")]
    [Display(Name = "违规字段", Description = "请求中违规字段的路径")]
    [JsonPropertyName("field")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string? Field { get; set; }

    /// <summary>
    /// 描述
    /// </summary>
    [DisplayName("违规描述")]
    [Display(Name = "违规描述", Description = "字段违规原因的描述")]
    [JsonPropertyName("description")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string? Description { get; set; }
}
