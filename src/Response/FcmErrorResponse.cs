using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace RenneVik.PushMessage.Firebase.Response;

/// <summary>
/// FCM 错误响应
/// </summary>
public class FcmErrorResponse : IResponse
{

    /// <summary>
    /// 错误信息
    /// </summary>
    [DisplayName("错误信息")]
    [Display(Name = "错误信息", Description = "错误详情")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    [JsonPropertyName("error")]
    public virtual FcmError Error { get; set; }
}
