using System.ComponentModel;

namespace RenneVik.PushMessage.Firebase;

/// <summary>
/// 消息紧急程度枚举
/// </summary>
public enum MessagePriority
{
    /// <summary>
    /// 数据消息的默认优先级，系统可能延迟发送以节省电量
    /// </summary>
    [Description("数据消息的默认优先级，系统可能延迟发送以节省电量")]
    NORMAL,
    /// <summary>
    /// 通知消息的默认优先级，系统会立即尝试发送
    /// </summary>
    [Description("通知消息的默认优先级，系统会立即尝试发送")]
    HIGH
}

/// <summary>
/// 优先级枚举
/// </summary>
public enum NotificationPriority
{
    /// <summary>
    /// 未指定优先级
    /// </summary>
    [Description("PRIORITY_UNSPECIFIED")]
    Unspecified = 0,

    /// <summary>
    /// 最低优先级
    /// </summary>
    [Description("PRIORITY_MIN")]
    Min = 1,

    /// <summary>
    /// 低优先级
    /// </summary>
    [Description("PRIORITY_LOW")]
    Low = 2,

    /// <summary>
    /// 默认优先级
    /// </summary>
    [Description("PRIORITY_DEFAULT")]
    Default = 3,

    /// <summary>
    /// 高优先级
    /// </summary>
    [Description("PRIORITY_HIGH")]
    High = 4,

    /// <summary>
    /// 最高优先级
    /// </summary>
    [Description("PRIORITY_MAX")]
    Max = 5
}
/// <summary>
/// Description holds the wire string for each value, e.g. Allow maps to "ALLOW"; the numeric values
/// are separate from those strings.
/// </summary>
public enum NotificationProxy
{
    /// <summary>
    /// 未指定
    /// </summary>
    [Description("PROXY_UNSPECIFIED")]
    Unspecified = 0,

    /// <summary>
    /// 允许转发
    /// </summary>
    [Description("ALLOW")]
    Allow = 1,

    /// <summary>
    /// 禁止转发
    /// </summary>
    [Description("DENY")]
    Deny = 2,

    /// <summary>
    /// 优先级降低时转发
    /// </summary>
    [Description("IF_PRIORITY_LOWERED")]
    IfPriorityLowered = 3
}

/// <summary>
/// 可见性枚举
/// </summary>
public enum Visibility
{
    /// <summary>
    /// 未指定
    /// </summary>
    [Description("VISIBILITY_UNSPECIFIED")]
    Unspecified = 0,

    /// <summary>
    /// 私有
    /// </summary>
    [Description("PRIVATE")]
    Private = 1,

    /// <summary>
    /// 公开
    /// </summary>
    [Description("PUBLIC")]
    Public = 2,

    /// <summary>
    /// 秘密
    /// </summary>
    [Description("SECRET")]
    Secret = 3
}
