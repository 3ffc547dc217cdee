/*
 * Sends pushes through the FCM HTTP v1 send call and maps each reply into a PushResult. SendAsync
 * either fans a token list out in parallel, one copied message per device, or sends to a single
 * token. SendTopicAsync sends once to a topic, and SendBroadcastAsync never sends. Every send
 * builds its request with BuildFcmMessage, which reads the message and the Push:FCM and Push:APNs
 * settings bound in the constructor. SendAsync and SendTopicAsync catch exceptions and return a
 * failed result instead of throwing.
 */
using Furion.DependencyInjection;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System.Collections.Concurrent;
using System.Text.Json;
using RenneVik.Enums;
using RenneVik.PushMessage.Config;
using RenneVik.PushMessage.Firebase.Api;
using RenneVik.PushMessage.Firebase.Request;
using RenneVik.PushMessage.Firebase.Response;
using RenneVik.PushMessage.Service;

namespace RenneVik.PushMessage.Firebase.Service;

/// <summary>
/// Marked IScoped for dependency injection, so configuration is bound again for each new instance.
/// </summary>
public class PushService : IPushService, IScoped
{
    /// <summary>
    /// Supplies Enabled, the ProjectId placed in every send URL, and IosBundleId, the first choice
    /// for the apns-topic header.
    /// </summary>
    private readonly FcmConfig _config;
    /// <summary>
    /// Read only as the second source for the apns-topic header in BuildFcmMessage.
    /// </summary>
    private readonly RenneVik.PushMessage.Config.ApnsConfig _apnsConfig;
    private readonly ILogger _logger;
    private readonly IFCMApi _fcmService;

    // 单条消息最大并发数
    private const int MAX_CONCURRENCY = 10;

    /// <summary>
    /// A missing configuration section yields a new default config rather than null.
    /// </summary>
    public PushService(IConfiguration configuration, IFCMApi fcmService, ILogger<PushService> logger)
    {
        _config = configuration.GetSection("Push:FCM").Get<FcmConfig>() ?? new FcmConfig();
        _apnsConfig = configuration.GetSection("Push:APNs").Get<RenneVik.PushMessage.Config.ApnsConfig>() ?? new RenneVik.PushMessage.Config.ApnsConfig();
        _fcmService = fcmService;
        _logger = logger;
    }

    /// <summary>
    /// Copied onto every PushResult these methods return.
    /// </summary>
    public PushPlatform Platform => PushPlatform.FCM;

    /// <summary>
    /// A non-empty DeviceTokens list takes precedence over DeviceToken. When both are empty, no
    /// request is made and the fresh result, carrying only Platform, is returned.
    /// </summary>
    public async Task<PushResult> SendAsync(
        UnifiedPushMessage message,
        CancellationToken cancellationToken = default)
    {
        // 检查配置是否启用
        if (!_config.Enabled)
        {
            // Returns before any request; DeviceToken echoes the single token only, not the list.
            return new PushResult
            {
                Success = false,
                DeviceToken = message.DeviceToken,
                ErrorCode = "SERVICE_DISABLED",
                ErrorMessage = "FCM服务未启用",
                Platform = Platform
            };
        }

        try
        {
            var result = new PushResult()
            {
                Platform = Platform
            };
            // These locals serve only the single-token branch. errorCode and errorMessage stay
            // empty unless FCM returns an Error object.
            FcmSendRequest fcmRequest = null;
            FcmSendResponse response = null;

            FailedDevice failedDevice = null;
            string errorCode = string.Empty;
            string errorMessage = string.Empty;

            // 设备列表
            if (message.DeviceTokens.HasVal())
            {
                // 并发控制集合
                var successTokens = new ConcurrentBag<string>();
                // Bags are used because up to MAX_CONCURRENCY callbacks add at once. A bag keeps
                // no order, so the FirstOrDefault calls below pick an arbitrary success, not the
                // first token of the list.
                var successMessageIds = new ConcurrentBag<string>();
                var failedDevices = new ConcurrentBag<FailedDevice>();

                // 配置并行参数
                var parallelOptions = new ParallelOptions
                {
                    MaxDegreeOfParallelism = MAX_CONCURRENCY, // 设置最大并发数
                    CancellationToken = cancellationToken
                };

                // 使用 Parallel.ForEachAsync 并行发送
                await Parallel.ForEachAsync(
                    message.DeviceTokens,
                    parallelOptions,
                    async (deviceToken, ct) =>
                    {
                        // Any exception for one token, including BuildFcmMessage rejecting a blank
                        // entry, is recorded as an EXCEPTION failure so the remaining tokens are
                        // still sent.
                        try
                        {
                            // 为每个设备创建独立的消息副本（避免并发修改）
                            var deviceMessage = message.DeepCopy();
                            // The copy gets a single DeviceToken and no DeviceTokens or Topic, so
                            // each request targets only this device, and a blank entry fails.
                            deviceMessage.DeviceToken = deviceToken;
                            deviceMessage.DeviceTokens = null;
                            deviceMessage.Topic = null;

                            // 创建 FCM 请求
                            var deviceRequest = BuildFcmMessage(deviceMessage);

                            // 并行发送
                            var response = await _fcmService.SendAsync(
                                _config.ProjectId,
                                deviceRequest,
                                ct);

                            // 处理响应
                            if (response != null && response.IsSuccess)
                            {
                                successTokens.Add(deviceToken);
                                // 收集 MessageId
                                if (response.MessageId != null)
                                {
                                    // IsSuccess already required a non-empty MessageId, so each
                                    // successful token adds one id.
                                    successMessageIds.Add(response.MessageId);
                                }
                            }
                            else
                            {
                                // 构建失败设备信息
                                var failed = new FailedDevice { DeviceToken = deviceToken };
                                // FCM's error Status becomes the code; the text is Message, or
                                // Description when Message is empty.
                                if (response?.Error != null)
                                {
                                    failed.ErrorCode = response.Error.Status;
                                    failed.ErrorMessage = response.Error.Message.HasVal() ?
                                        response.Error.Message : response.Error.Description;
                                }
                                else
                                {
                                    // Covers a null response and a reply that is neither
                                    // successful nor carries an Error, such as a Name with no
                                    // slash.
                                    failed.ErrorCode = "SEND_FAILED";
                                    failed.ErrorMessage = "推送失败，未收到有效响应";
                                }
                                failedDevices.Add(failed);
                            }
                        }
                        catch (Exception ex)
                        {
                            // 捕获单个设备的异常，不影响其他设备
                            failedDevices.Add(new FailedDevice
                            {
                                DeviceToken = deviceToken,
                                ErrorCode = "EXCEPTION",
                                ErrorMessage = ex.Message
                            });
                        }
                    });

                // 汇总结果（从并发集合转换为普通集合）
                result.SuccessCount = successTokens.Count;
                // DeviceToken and MessageId describe one arbitrary successful send, not the whole
                // batch.
                result.DeviceToken = successTokens.FirstOrDefault();
                result.MessageId = successMessageIds.FirstOrDefault();
                // Per-device errors live only in FailedDevices; the top-level ErrorCode and
                // ErrorMessage are not set on this path.
                result.FailedDevices = failedDevices.ToList();
                // True as soon as one token succeeded, so a batch with some failures still reports
                // success. Example: 3 tokens, 1 success gives SuccessCount 1, Success true and 2
                // FailedDevices.
                result.Success = successTokens.HasVal();
            }
            else
            if (message.DeviceToken.HasVal())
            {
                var deviceToken = message.DeviceToken;
                // 构建FCM消息
                fcmRequest = BuildFcmMessage(message);
                response = await _fcmService.SendAsync(
                    _config.ProjectId,
                    fcmRequest,
                    cancellationToken)
                    .ConfigureAwait(false); // 避免死锁

                if (response is not null && response.IsSuccess)
                {
                    // result is new here, so a successful send records the requested token.
                    if (string.IsNullOrWhiteSpace(result.DeviceToken))
                    {
                        result.DeviceToken = deviceToken;
                    }
                    result.MessageId = response.MessageId;
                    result.SuccessCount++;
                }
                else
                {
                    result.FailedDevices ??= [];
                    failedDevice = new FailedDevice
                    {
                        DeviceToken = deviceToken,
                    };
                    // Without an Error object the failed entry holds only the token, and the
                    // result gets no top-level error code or message.
                    if (response?.Error is not null)
                    {
                        failedDevice.ErrorCode = response.Error.Status;
                        failedDevice.ErrorMessage = response.Error.Message.HasVal() ? response.Error.Message : response.Error.Description;
                        errorCode = failedDevice.ErrorCode;
                        errorMessage = failedDevice.ErrorMessage;
                    }
                    result.FailedDevices.Add(failedDevice);
                }

                result.Success = result.SuccessCount > 0;
                // Example: an Error with Status "X" and empty Message gives ErrorCode "X" and
                // ErrorMessage taken from Description.
                if (!result.Success && errorCode.HasVal())
                {
                    result.ErrorCode = errorCode;
                }
                if (!result.Success && errorMessage.HasVal())
                {
                    result.ErrorMessage = errorMessage;
                }
            }

            return result;
        }
        catch (Exception ex)
        {
            // Reached when BuildFcmMessage or the HTTP call throws, or the parallel loop is
            // cancelled. The result echoes only the single DeviceToken.
            _logger.LogError(ex, "FCM推送失败");
            return new PushResult
            {
                Success = false,
                DeviceToken = message.DeviceToken,
                ErrorCode = "FCM_ERROR",
                ErrorMessage = $"FCM推送错误: {ex.Message}",
                Platform = Platform
            };
        }
    }

    /// <summary>
    /// BuildFcmMessage prefers DeviceToken, then DeviceTokens, over Topic, so a message that also
    /// carries tokens is sent to a device instead of the topic.
    /// </summary>
    public async Task<PushResult> SendTopicAsync(
        UnifiedPushMessage message,
        CancellationToken cancellationToken = default)
    {
        if (!_config.Enabled)
        {
            return new PushResult
            {
                Success = false,
                ErrorCode = "SERVICE_DISABLED",
                ErrorMessage = "FCM服务未启用",
                Platform = Platform
            };
        }

        // Checked before building so a blank topic is reported as INVALID_TOPIC and no request is
        // made.
        if (string.IsNullOrWhiteSpace(message.Topic))
        {
            return new PushResult
            {
                Success = false,
                ErrorCode = "INVALID_TOPIC",
                ErrorMessage = "主题不能为空",
                Platform = Platform
            };
        }

        try
        {
            var result = new PushResult()
            {
                Platform = Platform
            };
            var fcmRequest = BuildFcmMessage(message);

            var response = await _fcmService.SendAsync(
                _config.ProjectId,
                    fcmRequest,
                    cancellationToken)
                    .ConfigureAwait(false);
            // Unlike SendAsync, a failed topic send records no FailedDevices and copies no code or
            // text from FCM's Error object.
            result.Success = response != null && response.IsSuccess;
            if (result.Success)
            {
                result.MessageId = response.MessageId;
                result.SuccessCount++;
            }

            return result;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "FCM主题推送失败，主题: {Topic}", message.Topic);
            return new PushResult
            {
                Success = false,
                ErrorCode = "FCM_ERROR",
                ErrorMessage = $"FCM主题推送错误: {ex.Message}",
                Platform = Platform
            };
        }
    }

    /// <summary>
    /// Returns an already completed task; the message and token are ignored and no request is made.
    /// </summary>
    public Task<PushResult> SendBroadcastAsync(
        UnifiedPushMessage message,
        CancellationToken cancellationToken = default)
    {
        // FCM不支持直接广播，需要使用主题
        return Task.FromResult(new PushResult
        {
            Success = false,
            ErrorCode = "UNSUPPORTED_PLATFORM",
            ErrorMessage = $"不支持的推送平台: {Platform}",
            Platform = Platform
        });
    }

    /// <summary>
    /// Maps a UnifiedPushMessage to the FCM v1 request. The target comes from the message, the
    /// payload shape from MessageType, and any exception is logged and rethrown to the caller's
    /// catch.
    /// </summary>
    private FcmSendRequest BuildFcmMessage(UnifiedPushMessage message)
    {
        try
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message), "推送消息不能为空");
            }

            // apnsTopic starts empty so the two checks below form an ordered fallback: FCM
            // IosBundleId first, then APNs BundleId, each used only when its section is enabled.
            // If neither yields a value, no Apns block is built.
            string apnsTopic = string.Empty;
            string channelId = message.ChannelId ?? string.Empty;
            string clickAction = message.ClickAction ?? string.Empty;

            if (string.IsNullOrWhiteSpace(channelId) || channelId.Equals("default", StringComparison.OrdinalIgnoreCase))
            {
                // Example: "Default" or a blank value becomes "fcm_default_channel"; any other id
                // passes through unchanged.
                channelId = "fcm_default_channel";
            }

            // 处理ClickAction（避免NOT_FOUND）
            if (string.IsNullOrWhiteSpace(clickAction) || clickAction.Equals("OPEN_ACTIVITY", StringComparison.OrdinalIgnoreCase))
            {
                // Blank values and OPEN_ACTIVITY in any case both end up null, so only other
                // actions reach the Android notification.
                clickAction = null;
            }

            // 优先使用 FCM 配置的 IosBundleId
            if (string.IsNullOrWhiteSpace(apnsTopic) &&
                _config is not null &&
                _config.Enabled &&
                _config.IosBundleId.HasVal())
            {
                apnsTopic = _config.IosBundleId.Trim();
            }

            // 或者使用 APNs 配置的 BundleId
            if (string.IsNullOrWhiteSpace(apnsTopic) &&
                _apnsConfig is not null &&
                _apnsConfig.Enabled &&
                _apnsConfig.BundleId.HasVal())
            {
                apnsTopic = _apnsConfig.BundleId.Trim();
            }

            var fcmMessage = new Message();

            // 设置目标
            if (!string.IsNullOrWhiteSpace(message.DeviceToken))
            {
                // Target precedence is DeviceToken, then the first non-blank DeviceTokens entry,
                // then Topic, so at most one of Token and Topic is set. A list whose entries are
                // all blank leaves Token null without throwing.
                fcmMessage.Token = message.DeviceToken;
            }
            else if (message.DeviceTokens != null && message.DeviceTokens.Count > 0)
            {
                // 如果有多个设备，取第一个（或根据业务逻辑选择）
                fcmMessage.Token = message.DeviceTokens
                    .Where(t => t.HasVal())
                    .FirstOrDefault();
            }
            else if (!string.IsNullOrWhiteSpace(message.Topic))
            {
                fcmMessage.Topic = message.Topic;
            }
            else
            {
                // Reached when there is no token, no list and no topic; the catch below logs the
                // exception before rethrowing it.
                throw new ArgumentException("必须指定目标设备、设备列表或主题", nameof(message));
            }

            // 转换CustomData
            Dictionary<string, string> customData = message.CustomData.HasVal() ?
                    message.CustomData.ToDictionary(
                      it => it.Key,
                      it => it.Value is null ? string.Empty : it.Value.GetType().IsSimpleType() ? it.Value.ToString() : JsonSerializer.Serialize(it.Value)) : null;

            // 根据消息类型设置内容
            switch (message.MessageType)
            {
                // customData above maps null values to empty strings, values IsSimpleType accepts
                // to ToString() and others to JSON, and is null when CustomData is empty. This
                // case sends title and body with an Android notification on the resolved channel
                // at High priority and Private visibility, and adds no Apns or Webpush block.
                case PushMessageType.Notification: // 纯通知消息
                    fcmMessage.Notification = new Notification
                    {
                        Title = message.Title,
                        Body = message.Body
                    };
                    // Priority 1 selects HIGH and any other number, such as 0 or 2, selects
                    // NORMAL; the APNs headers below map 1 to "10" and everything else to "5" in
                    // the same way.
                    fcmMessage.Android = new AndroidConfig
                    {
                        MessagePriority = message.Priority == 1 ? MessagePriority.HIGH : MessagePriority.NORMAL,
                        Notification = new AndroidNotification
                        {
                            ChannelId = channelId,
                            ClickAction = clickAction,
                            Priority = NotificationPriority.High,
                            FcmVisibility = Visibility.Private
                        }
                    };
                    // 添加自定义数据
                    if (customData.HasVal())
                    {
                        // The same dictionary instance is shared by the top-level data and the
                        // Android data.
                        fcmMessage.Data = customData;
                        if (fcmMessage.Android != null)
                        {
                            fcmMessage.Android.Data = customData;
                        }
                    }
                    break;
                case PushMessageType.Data:// 纯数据消息


                    // A Data message with empty CustomData gets no payload at all, only its
                    // target, and is still sent.
                    if (message.CustomData.HasVal())
                    {
                        // Android配置
                        fcmMessage.Android = new AndroidConfig
                        {
                            MessagePriority = message.Priority == 1 ? MessagePriority.HIGH : MessagePriority.NORMAL,
                            DirectBootOk = true // 允许在启动前传递
                        };

                        // iOS配置
                        if (!string.IsNullOrWhiteSpace(apnsTopic))
                        {
                            // Added only when an apns-topic was resolved; it carries
                            // ContentAvailable 1 and no alert.
                            fcmMessage.Apns = new ApnsConfig
                            {
                                Headers = new Dictionary<string, string>
                                {
                                    { "apns-priority", message.Priority == 1 ? "10" : "5" },
                                    { "apns-expiration", "0" },
                                    { "apns-topic", apnsTopic }
                                },
                                Apns = new Apns
                                {
                                    ContentAvailable = 1
                                }
                            };
                        }
                        // The TTL header is TimeToLive as text, so 3600 gives "3600".
                        fcmMessage.Webpush = new WebpushConfig
                        {
                            Headers = new Dictionary<string, string>()
                            {
                                { "TTL", message.TimeToLive.ToString() }
                            }
                        };

                        // 设置数据
                        if (customData.HasVal())
                        {
                            fcmMessage.Data = customData;
                            if (fcmMessage.Android.HasVal())
                            {
                                fcmMessage.Android.Data = customData;
                            }
                            if (fcmMessage.Webpush.HasVal())
                            {
                                fcmMessage.Webpush.Data = customData;
                            }
                        }
                    }
                    break;
                // Reuses the Notification case's Android block and adds an APNs alert with title,
                // body, sound and badge, plus a Webpush notification that vibrates 200, 100, 200
                // and requires interaction.
                case PushMessageType.NotificationData:// 通知+数据消息
                    fcmMessage.Notification = new Notification
                    {
                        Title = message.Title,
                        Body = message.Body
                    };

                    fcmMessage.Android = new AndroidConfig
                    {
                        MessagePriority = message.Priority == 1 ? MessagePriority.HIGH : MessagePriority.NORMAL,
                        Notification = new AndroidNotification
                        {
                            ChannelId = channelId,
                            ClickAction = clickAction,
                            Priority = NotificationPriority.High,
                            FcmVisibility = Visibility.Private
                        }
                    };
                    if (!string.IsNullOrWhiteSpace(apnsTopic))
                    {
                        fcmMessage.Apns = new ApnsConfig
                        {
                            Headers = new Dictionary<string, string>
                            {
                                { "apns-priority", message.Priority == 1 ? "10" : "5" },
                                { "apns-expiration", "0" },
                                { "apns-topic", apnsTopic }
                            },
                            Apns = new Apns
                            {
                                Alert = new
                                {
                                    title = message.Title,
                                    body = message.Body
                                },
                                Sound = message.Sound,
                                Badge = message.Badge,
                                ContentAvailable = 1
                            }
                        };
                    }
                    fcmMessage.Webpush = new WebpushConfig
                    {
                        Headers = new Dictionary<string, string>()
                            {
                                { "TTL", message.TimeToLive.ToString() }
                            },
                        Notification = new
                        {
                            title = message.Title,
                            body = message.Body,
                            badge = message.Badge,
                            vibrate = new List<int> { 200, 100, 200 },
                            requireInteraction = true
                        }
                    };

                    // Custom data goes to the top level, Android and Webpush, but not into the
                    // APNs block.
                    if (customData.HasVal())
                    {

                        fcmMessage.Data = customData;
                        if (fcmMessage.Android.HasVal())
                        {
                            fcmMessage.Android.Data = customData;
                        }
                        if (fcmMessage.Webpush.HasVal())
                        {
                            fcmMessage.Webpush.Data = customData;
                        }
                    }
                    break;
            }

            // A MessageType no case matches arrives here with only Token or Topic set.
            // ValidateOnly stays false, so it is left out of the JSON and FCM really delivers the
            // message.
            return new FcmSendRequest { Message = fcmMessage };

        }
        catch (Exception ex)
        {
            // Rethrown, so SendTopicAsync and the single-token path log the same exception again,
            // while the parallel path records it as an EXCEPTION failure.
            _logger.LogError(ex, "构建FCM推送消息失败");
            throw;
        }
    }

}
