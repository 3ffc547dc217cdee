/*
 * Models the error object returned by a push request: a numeric code, a message, a status string
 * and an array of typed details, where each detail can carry field violations. System.Text.Json
 * attributes bind the JSON names. When writing, a code of 0 and any null member are left out.
 * Description is never read from JSON. Each time it is read, it looks up Status in a fixed table
 * of Chinese explanations, with fallback texts for a blank or unmatched status.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace RenneVik.PushMessage.Firebase;

/// <summary>
/// FCM推送错误响应基类
/// </summary>
public class FcmError : IEntity
{
    /// <summary>
    /// 错误代码
    /// </summary>
    [DisplayName("错误代码")]
    [Display(Name = "错误代码", Description = "错误代码")]
    [JsonPropertyName("code")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public virtual int Code { get; set; }

    /// <summary>
    /// 错误信息
    /// </summary>
    [DisplayName("错误消息描述")]
    [Display(Name = "错误消息描述", Description = "错误消息描述")]
    [JsonPropertyName("message")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string? Message { get; set; }

    /// <summary>
    /// 错误状态
    /// </summary>
    [DisplayName("错误状态")]
    [Display(Name = "错误状态", Description = "错误状态")]
    [JsonPropertyName("status")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string? Status { get; set; }

    /// <summary>
    /// 错误信息
    /// </summary>
    [DisplayName("错误描述信息")]
    [Display(Name = "错误描述信息", Description = "错误描述信息")]
    public virtual string Description
    {
        // There is no setter, so JSON input never fills this property. Every read rebuilds the
        // text from Status alone, and Code plays no part in the lookup.
        get
        {
            return GetFcmErrorDescription(Status);
        }
    }

    /// <summary>
    /// 错误详情
    /// </summary>
    [DisplayName("错误详情")]
    [Display(Name = "错误详情", Description = "错误详情数组")]
    [JsonPropertyName("details")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual FcmErrorDetail[]? Details { get; set; }

    /// <summary>
    /// 获取FCM错误码的中文描述（按最新官方文档）
    /// </summary>
    /// <param name="errorCode">错误代码字符串</param>
    /// <returns>中文描述</returns>
    private string GetFcmErrorDescription(string? errorCode)
    {
        // A null, empty or whitespace-only status stops here with a fixed unknown-error text and
        // never reaches the switch.
        if (string.IsNullOrWhiteSpace(errorCode))
            return "未知错误：错误代码为空。";

        // 统一转为大写，确保匹配（FCM的错误码通常为大写蛇形）
        string normalizedCode = errorCode.ToUpperInvariant();

        // Upper-casing with the invariant culture lets lower-case input reach the matching arms:
        // "messaging/invalid-argument" becomes "MESSAGING/INVALID-ARGUMENT", and "unregistered"
        // becomes "UNREGISTERED". Digit-only arms such as "404" or "503" stay unchanged by the
        // conversion, and they match only when Status itself holds that string. An unlisted status
        // such as "abc" falls to the discard arm, which quotes "abc" exactly as the caller spelled
        // it rather than the upper-cased copy.
        return normalizedCode switch
        {
            // ---------- FCM v1 API 原生错误码 ----------
            "UNSPECIFIED_ERROR" => "未指定的错误。无法提供更多信息，请查看FCM状态信息中心或稍后重试。",
            "INVALID_ARGUMENT" => "请求参数无效。请检查注册令牌、包名、消息大小（<4KB）、数据键（避免使用保留字如 'from'、'google'）以及TTL（0-2,419,200秒）是否正确。",
            "400" => "错误请求：参数无效。具体原因请参见错误详情中的 BadRequest 扩展信息。",
            "UNREGISTERED" => "设备令牌已失效。应用可能已卸载或用户注销，请从数据库中移除该令牌。",
            "404" => "未找到：设备令牌未注册。请检查令牌是否有效或已被移除。",
            "MISSING_REGISTRATION" => "缺少设备令牌。请求中必须包含有效的注册令牌。",
            "INVALID_REGISTRATION" => "设备令牌格式无效。请确保令牌完整且未截断。",
            "SENDER_ID_MISMATCH" => "发送者ID不匹配。使用的凭证与注册令牌所属的发送者ID不一致，请检查Firebase项目配置。",
            "403" => "禁止：发送者ID不匹配或权限不足。",
            "QUOTA_EXCEEDED" => "配额超限。项目每日发送配额已用尽，或消息速率过高。请降低发送频率，并使用指数退避重试。",
            "429" => "请求过多：超出了速率限制或配额。请参考错误详情中的 QuotaFailure 信息。",
            "UNAVAILABLE" => "FCM服务器暂时不可用。请按指数退避策略重试，并注意响应中的 Retry-After 标头。",
            "503" => "服务不可用：FCM服务器过载或维护中。",
            "INTERNAL" => "FCM服务器内部错误。请按指数退避重试，如持续失败请向Firebase支持报告。",
            "500" => "内部服务器错误：FCM处理请求时遇到未知错误。",
            "502" => "网关错误：FCM从上游服务器收到无效响应。",
            "504" => "网关超时：FCM未及时收到上游响应。",
            "THIRD_PARTY_AUTH_ERROR" => "第三方认证失败。APNs证书或Web Push VAPID密钥无效/缺失，请检查凭据配置。",
            "401" => "未授权：认证失败，OAuth令牌无效或已过期。",

            // ---------- Admin SDK 错误码（兼容性）---------
            "MESSAGING/INVALID-ARGUMENT" => "Admin SDK：提供的参数无效。错误消息中应包含更多信息。",
            "MESSAGING/INVALID-RECIPIENT" => "Admin SDK：消息接收者无效。请检查注册令牌格式。",
            "MESSAGING/INVALID-PAYLOAD" => "Admin SDK：消息载荷对象无效。请检查消息结构。",
            "MESSAGING/INVALID-DATA-PAYLOAD-KEY" => "Admin SDK：数据载荷包含无效键。请避免使用 FCM 保留字。",
            "MESSAGING/PAYLOAD-SIZE-LIMIT-EXCEEDED" => "Admin SDK：消息载荷超出大小限制（大多数消息4KB，主题消息2KB）。请压缩数据。",
            "MESSAGING/INVALID-OPTIONS" => "Admin SDK：消息选项对象无效。请检查选项参数。",
            "MESSAGING/INVALID-REGISTRATION-TOKEN" => "Admin SDK：注册令牌无效。请确保令牌格式正确。",
            "MESSAGING/REGISTRATION-TOKEN-NOT-REGISTERED" => "Admin SDK：注册令牌未注册。请移除此令牌，停止向其发送消息。",
            "MESSAGING/INVALID-PACKAGE-NAME" => "Admin SDK：包名无效。消息发送到的包名与 restrictedPackageName 不匹配。",
            "MESSAGING/MESSAGE-RATE-EXCEEDED" => "Admin SDK：消息发送频率过高。请降低发送速率。",
            "MESSAGING/DEVICE-MESSAGE-RATE-EXCEEDED" => "Admin SDK：向特定设备发送消息频率过高。请减少向此设备发送消息。",
            "MESSAGING/TOPICS-MESSAGE-RATE-EXCEEDED" => "Admin SDK：向特定主题发送消息频率过高。请减少向此主题发送消息。",
            "MESSAGING/TOO-MANY-TOPICS" => "Admin SDK：注册令牌订阅的主题数量已达上限。",
            "MESSAGING/INVALID-APNS-CREDENTIALS" => "Admin SDK：APNs证书无效或过期。请检查APNs证书配置。",
            "MESSAGING/MISMATCHED-CREDENTIAL" => "Admin SDK：凭据与注册令牌所属项目不匹配。请确保使用同一项目的凭据。",
            "MESSAGING/AUTHENTICATION-ERROR" => "Admin SDK：身份验证失败。请检查服务账号凭据权限。",
            "MESSAGING/SERVER-UNAVAILABLE" => "Admin SDK：FCM服务器不可用。请按指数退避重试。",
            "MESSAGING/INTERNAL-ERROR" => "Admin SDK：FCM服务器内部错误。请重试或向Firebase支持报告。",
            "MESSAGING/UNKNOWN-ERROR" => "Admin SDK：未知服务器错误。请查看原始错误消息并报告给Firebase支持。",

            // ---------- HTTP 状态码 ----------
            "409" => "冲突：请求与当前状态冲突（例如主题操作冲突）。",
            _ => $"未知的FCM错误代码：'{errorCode}'。请参考官方文档获取详细信息。"
        };
    }
}

/// <summary>
/// 错误详情类
/// </summary>
public class FcmErrorDetail : IEntity
{
    /// <summary>
    /// 类型
    /// </summary>
    [DisplayName("错误详情类型")]
    [Display(Name = "错误详情类型", Description = "错误详情类型")]
    [JsonPropertyName("@type")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string? Type { get; set; }

    /// <summary>
    /// 错误代码
    /// </summary>
    [DisplayName("错误代码")]
    [Display(Name = "错误代码", Description = "错误代码")]
    [JsonPropertyName("errorCode")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string? ErrorCode { get; set; }

    /// <summary>
    /// 字段违反规则
    /// </summary>
    [DisplayName("字段违规信息")]
    [Display(Name = "字段违规信息", Description = "字段违规信息数组")]
    [JsonPropertyName("fieldViolations")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual FieldViolation[]? FieldViolations { get; set; }

}
