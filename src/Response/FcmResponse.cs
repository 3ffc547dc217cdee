using System.Text.Json.Serialization;

namespace RenneVik.PushMessage.Firebase.Response;

/// <summary>
/// FCM响应
/// </summary>
public class FcmResponse
{
    /// <summary>
    /// 多播ID
    /// </summary>
 
    [JsonPropertyName("multicast_id")]
    public long MulticastId { get; set; }

    /// <summary>
    /// 成功数
    /// </summary>
 
    [JsonPropertyName("success")]
    public int Success { get; set; }

    /// <summary>
    /// 失败数
    /// </summary>

    [JsonPropertyName("failure")]
    public int Failure { get; set; }

    /// <summary>
    /// 规范ID数
    /// </summary>

    [JsonPropertyName("canonical_ids")]
    public int CanonicalIds { get; set; }

    /// <summary>
    /// 消息ID
    /// </summary>

    [JsonPropertyName("message_id")]
    public string MessageId { get; set; }

    /// <summary>
    /// 结果列表
    /// </summary>
 
    [JsonPropertyName("results")]
    public List<FcmResult> Results { get; set; } = [];
}
