using System.ComponentModel;

namespace RenneVik.Enums;

/// <summary>
/// 推送平台枚举
/// </summary>
public enum PushPlatform
{
    /// <summary>
    /// Firebase云消息
    /// </summary>
    [Description("Firebase云消息")]
    FCM
}
