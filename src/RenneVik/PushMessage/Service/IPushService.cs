using RenneVik.Enums;

namespace RenneVik.PushMessage.Service;

/// <summary>
/// 推送服务接口
/// </summary>
public interface IPushService
{
    /// <summary>
    /// 推送平台
    /// </summary>
    PushPlatform Platform { get; }

    /// <summary>
    /// 推送到单个设备或设备列表
    /// </summary>
    Task<PushResult> SendAsync(UnifiedPushMessage message, CancellationToken cancellationToken = default);

    /// <summary>
    /// 推送到主题
    /// </summary>
    Task<PushResult> SendTopicAsync(UnifiedPushMessage message, CancellationToken cancellationToken = default);

    /// <summary>
    /// 广播推送
    /// </summary>
    Task<PushResult> SendBroadcastAsync(UnifiedPushMessage message, CancellationToken cancellationToken = default);
}
