using System.ComponentModel;

namespace RenneVik.Enums;

/// <summary>
/// 推送消息类型枚举
/// </summary>
public enum PushMessageType
{
    /// <summary>
    /// 纯通知消息
    /// </summary>
    [Description("纯通知消息")]
    Notification,

    /// <summary>
    /// 纯数据消息
    /// </summary>
    [Description("纯数据消息")]
    Data,

    /// <summary>
    /// 通知+数据消息
    /// </summary>
    [Description("通知+数据消息")]
    NotificationData
}
