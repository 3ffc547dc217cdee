using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using RenneVik.Enums;

namespace RenneVik.PushMessage.Service;

/// <summary>
/// 推送结果
/// </summary>
public class PushResult : IResponse
{
    /// <summary>
    /// 是否成功
    /// </summary>
    [DisplayName("是否成功")]
    [Display(Name = "是否成功", Description = "至少一个设备推送成功时为true")]
    [JsonPropertyName("success")]
    public virtual bool Success { get; set; }

    /// <summary>
    /// 设备令牌
    /// </summary>
    [DisplayName("设备令牌")]
    [Display(Name = "设备令牌", Description = "推送成功的设备令牌")]
    [JsonPropertyName("deviceToken")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string DeviceToken { get; set; }

    /// <summary>
    /// 消息ID
    /// </summary>
    [DisplayName("消息ID")]
    [Display(Name = "消息ID", Description = "FCM 返回的消息唯一标识")]
    [JsonPropertyName("messageId")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string MessageId { get; set; }

    /// <summary>
    /// 成功数
    /// </summary>
    [DisplayName("成功数")]
    [Display(Name = "成功数", Description = "推送成功的设备数")]
    [JsonPropertyName("successCount")]
    public virtual int SuccessCount { get; set; }

    /// <summary>
    /// 失败设备列表
    /// </summary>
    [DisplayName("失败设备列表")]
    [Display(Name = "失败设备列表", Description = "推送失败的设备及其错误")]
    [JsonPropertyName("failedDevices")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual List<FailedDevice> FailedDevices { get; set; }

    /// <summary>
    /// 错误代码
    /// </summary>
    [DisplayName("错误代码")]
    [Display(Name = "错误代码", Description = "错误代码")]
    [JsonPropertyName("errorCode")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string ErrorCode { get; set; }

    /// <summary>
    /// 错误信息
    /// </summary>
    [DisplayName("错误信息")]
    [Display(Name = "错误信息", Description = "错误信息")]
    [JsonPropertyName("errorMessage")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string ErrorMessage { get; set; }

    /// <summary>
    /// 推送平台
    /// </summary>
    [DisplayName("推送平台")]
    [Display(Name = "推送平台", Description = "推送平台")]
    [JsonPropertyName("platform")]
    public virtual PushPlatform Platform { get; set; }
}

/// <summary>
/// 推送失败的设备
/// </summary>
public class FailedDevice : IEntity
{
    /// <summary>
    /// 设备令牌
    /// </summary>
    [DisplayName("设备令牌")]
    [Display(Name = "设备令牌", Description = "推送失败的设备令牌")]
    [JsonPropertyName("deviceToken")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string DeviceToken { get; set; }

    /// <summary>
    /// 错误代码
    /// </summary>
    [DisplayName("错误代码")]
    [Display(Name = "错误代码", Description = "FCM 错误状态")]
    [JsonPropertyName("errorCode")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string ErrorCode { get; set; }

    /// <summary>
    /// 错误信息
    /// </summary>
    [DisplayName("错误信息")]
    [Display(Name = "错误信息", Description = "FCM 错误信息")]
    [JsonPropertyName("errorMessage")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public virtual string ErrorMessage { get; set; }
}
