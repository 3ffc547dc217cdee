/*
 * Extends the error response with the resource name FCM returns on a send. MessageId takes the
 * text after the last slash of Name and keeps it in _messageId for later reads. IsSuccess needs a
 * non-empty Name and MessageId, and either no Error or one whose Code is 0.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using RenneVik.Extensions;

namespace RenneVik.PushMessage.Firebase.Response;

/// <summary>
/// FCM 发送消息响应
/// </summary>
public class FcmSendResponse : FcmErrorResponse
{
    /// <summary>
    /// 消息ID
    /// </summary>
    [DisplayName("消息ID")]
    [Display(Name = "消息ID", Description = "FCM 返回的消息唯一标识")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    [JsonPropertyName("name")]
    public virtual string Name { get; set; }

    private string _messageId;
    /// <summary>
    /// 获取消息ID
    /// </summary>
    public virtual string MessageId
    {
        get
        {
            if (_messageId.HasVal())
            {
                return _messageId;
            }

            if (string.IsNullOrWhiteSpace(Name))
            {
                return string.Empty;
            }

            // 查找最后一个斜杠的位置
            int lastIndex = Name.LastIndexOf('/');

            // Example: "projects/p/messages/42" gives "42". A Name with no slash (index -1) or
            // ending in a slash gives an empty id, which also makes IsSuccess false.
            if (lastIndex >= 0 && lastIndex < Name.Length - 1)
            {
                _messageId = Name.Substring(lastIndex + 1);
            }
            else
            {
                _messageId = string.Empty;
            }
            return _messageId;
        }
    }

    /// <summary>
    /// 推送是否成功
    /// </summary>
    [DisplayName("推送是否成功")]
    [Display(Name = "推送是否成功", Description = "指示推送是否成功")]
    public virtual bool IsSuccess => Name.HasVal() && MessageId.HasVal() && (Error is null || Error.Code == 0);
}
