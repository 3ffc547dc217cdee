using System.Security.Cryptography;
using System.Text.Json.Nodes;
using Microsoft.Extensions.DependencyInjection;
using RenneVik.Caching;
using RenneVik.Enums;
using RenneVik.PushMessage.Service;
using Xunit;

namespace RenneVik.PushMessage.Firebase.Tests;

/// <summary>
/// The push jobs, through the module as the start call joins it, against the Google APIs stand-in.
/// </summary>
public class PushJobTests(StandIn standIn) : IClassFixture<StandIn>
{
    /// <summary>
    /// Takes the delivery count before the host starts, so bodies left by earlier tests are
    /// skipped. Each new body is parsed and reduced to its "message" object. Host and scope are
    /// disposed on return, so every call uses its own host with its own settings.
    /// </summary>
    private async Task<(PushResult Result, List<JsonNode> Delivered)> Push(Func<IPushService, Task<PushResult>> send, params (string, string)[] settings)
    {
        int before = standIn.State.Delivered.Count;
        using var host = ModuleHost.Start(standIn.Address, settings);
        using var scope = host.Services.CreateScope();
        PushResult result = await send(scope.ServiceProvider.GetRequiredService<IPushService>());
        return (result, standIn.State.Delivered.Skip(before).Select(body => JsonNode.Parse(body)!["message"]!).ToList());
    }

    [Fact]
    public async Task SendAsync_OneDevice_AnswersTheMessageIdFromFcmsName()
    {
        var (result, delivered) = await Push(push => push.SendAsync(new UnifiedPushMessage { DeviceToken = "device-a", Title = "Hi" }));

        Assert.True(result.Success);
        Assert.Equal(1, result.SuccessCount);
        Assert.Equal("device-a", result.DeviceToken);
        Assert.Equal(standIn.State.Delivered.Count.ToString(), result.MessageId);
        Assert.Equal("device-a", (string)Assert.Single(delivered)["token"]);
    }

    [Fact]
    public async Task SendAsync_UnregisteredDevice_AnswersFcmsErrorStatusAndMessage()
    {
        var (result, delivered) = await Push(push => push.SendAsync(new UnifiedPushMessage { DeviceToken = "gone" }));

        Assert.False(result.Success);
        Assert.Equal("NOT_FOUND", result.ErrorCode);
        Assert.Equal("Requested entity was not found.", result.ErrorMessage);
        FailedDevice failed = Assert.Single(result.FailedDevices);
        Assert.Equal(("gone", "NOT_FOUND"), (failed.DeviceToken, failed.ErrorCode));
        Assert.Empty(delivered);
    }

    [Fact]
    public async Task SendAsync_DeviceList_SendsEachDeviceTheDataOfASingleSend()
    {
        // Mixes a string, a number, an anonymous object, a nested dictionary and a null. This
        // checks that a list send serializes CustomData exactly as a single send does.
        var data = new Dictionary<string, object>
        {
            ["status"] = "shipped",
            ["orderId"] = 42,
            ["detail"] = new { carrier = "post", parcels = new[] { 1, 2 } },
            ["extra"] = new Dictionary<string, object> { ["gift"] = true },
            ["note"] = null
        };
        // A single send whose data serves as the reference for the list send below.
        var (_, single) = await Push(push => push.SendAsync(new UnifiedPushMessage { DeviceToken = "device-a", CustomData = data }));
        // The unregistered token sits between two valid ones.
        var (result, each) = await Push(push => push.SendAsync(new UnifiedPushMessage { DeviceTokens = ["device-a", "gone", "device-b"], CustomData = data }));

        // One failed device out of three still counts as success, with the failure reported in
        // FailedDevices.
        Assert.True(result.Success);
        Assert.Equal(2, result.SuccessCount);
        FailedDevice failed = Assert.Single(result.FailedDevices);
        Assert.Equal(("gone", "NOT_FOUND"), (failed.DeviceToken, failed.ErrorCode));
        Assert.Equal(["device-a", "device-b"], each.Select(message => (string)message["token"]).Order());
        // A null CustomData value reaches FCM as an empty string.
        Assert.Equal("", (string)single[0]["data"]!["note"]);
        Assert.All(each, message => Assert.Equal(single[0]["data"]!.ToJsonString(), message["data"]!.ToJsonString()));
    }

    [Fact]
    public async Task SendTopicAsync_SendsToTheTopic()
    {
        var (result, delivered) = await Push(push => push.SendTopicAsync(new UnifiedPushMessage { Topic = "news", Title = "Hi" }));

        Assert.True(result.Success);
        Assert.Equal(1, result.SuccessCount);
        Assert.Equal(standIn.State.Delivered.Count.ToString(), result.MessageId);
        JsonNode message = Assert.Single(delivered);
        Assert.Equal("news", (string)message["topic"]);
        // A topic message carries "topic" and no "token".
        Assert.Null(message["token"]);
    }

    [Fact]
    public async Task SendBroadcastAsync_AnswersUnsupportedWithoutCallingFcm()
    {
        // Broadcast must not even fetch an access token, so the token count is taken before and
        // checked after.
        int tokens = standIn.State.AccessTokens.Count;
        var (result, delivered) = await Push(push => push.SendBroadcastAsync(new UnifiedPushMessage { Topic = "news" }));

        Assert.False(result.Success);
        Assert.Equal("UNSUPPORTED_PLATFORM", result.ErrorCode);
        Assert.Empty(delivered);
        Assert.Equal(tokens, standIn.State.AccessTokens.Count);
    }

    [Fact]
    public async Task SwitchedOff_AnswersServiceDisabled()
    {
        // The same message carries both a device and a topic, so the single-send path and the
        // topic path both get identical input.
        var message = new UnifiedPushMessage { DeviceToken = "device-a", Topic = "news" };
        var (sent, _) = await Push(push => push.SendAsync(message), ("Push:FCM:Enabled", "false"));
        var (topic, delivered) = await Push(push => push.SendTopicAsync(message), ("Push:FCM:Enabled", "false"));

        Assert.Equal(("SERVICE_DISABLED", false), (sent.ErrorCode, sent.Success));
        Assert.Equal(("SERVICE_DISABLED", false), (topic.ErrorCode, topic.Success));
        Assert.Empty(delivered);
    }

    [Fact]
    public async Task SendTopicAsync_EmptyTopic_AnswersInvalidTopic()
    {
        // A whitespace-only topic is treated as missing.
        var (result, delivered) = await Push(push => push.SendTopicAsync(new UnifiedPushMessage { Topic = " " }));

        Assert.Equal("INVALID_TOPIC", result.ErrorCode);
        Assert.Empty(delivered);
    }

    [Fact]
    public async Task SendAsync_NoTarget_SendsNothing()
    {
        var (blank, sent) = await Push(push => push.SendAsync(new UnifiedPushMessage { DeviceToken = " ", Title = "Hi" }));
        var (none, delivered) = await Push(push => push.SendAsync(new UnifiedPushMessage { DeviceTokens = [], Title = "Hi" }));

        Assert.Equal(("FCM_ERROR", false), (blank.ErrorCode, blank.Success));
        // A blank single token fails with FCM_ERROR, while an empty token list fails with no error
        // code at all; neither reaches FCM.
        Assert.Equal((null, false), (none.ErrorCode, none.Success));
        Assert.Empty(sent.Concat(delivered));
    }

    [Fact]
    public async Task NotificationMessage_ReachesFcmAsBuilt()
    {
        // Priority 1 should become "high" and PRIORITY_HIGH, and ChannelId "Default" should map to
        // fcm_default_channel. A plain notification gets no apns or webpush block.
        var (_, delivered) = await Push(push => push.SendAsync(new UnifiedPushMessage
        {
            DeviceToken = "device-a", Title = "T", Body = "B", ChannelId = "Default", ClickAction = "open_activity",
            Priority = 1, CustomData = new() { ["k"] = "v" }
        }));

        JsonNode message = Assert.Single(delivered);
        Assert.Equal("""{"title":"T","body":"B"}""", message["notification"]!.ToJsonString());
        Assert.Equal("""{"k":"v"}""", message["data"]!.ToJsonString());
        Assert.Equal("""{"k":"v"}""", message["android"]!["data"]!.ToJsonString());
        Assert.Equal("high", (string)message["android"]!["priority"]);
        JsonNode notification = message["android"]!["notification"]!;
        Assert.Equal("fcm_default_channel", (string)notification["channel_id"]);
        // click_action is written only for NotificationData messages, as the test below shows.
        Assert.Null(notification["click_action"]);
        Assert.Equal(("PRIORITY_HIGH", "PRIVATE"), ((string)notification["notification_priority"], (string)notification["visibility"]));
        Assert.Null(message["apns"]);
        Assert.Null(message["webpush"]);
    }

    [Fact]
    public async Task DataMessage_ReachesFcmAsBuilt()
    {
        // Two sends on one host: delivered[0] is a full data message, delivered[1] a bare one.
        var (_, delivered) = await Push(async push =>
        {
            await push.SendAsync(new UnifiedPushMessage { DeviceToken = "device-a", MessageType = PushMessageType.Data, TimeToLive = 3600, CustomData = new() { ["k"] = "v" } });
            return await push.SendAsync(new UnifiedPushMessage { DeviceToken = "device-a", MessageType = PushMessageType.Data });
        });

        JsonNode message = delivered[0];
        Assert.Null(message["notification"]);
        // Data messages go out at normal Android priority with direct_boot_ok set and no
        // notification block.
        Assert.Equal("""{"priority":"normal","data":{"k":"v"},"direct_boot_ok":true}""", message["android"]!.ToJsonString());
        // apns-topic "com.rennevik.app" comes from the example's FCM iOS bundle setting. The test
        // below blanks that setting to check the fallback.
        Assert.Equal("""{"headers":{"apns-priority":"5","apns-expiration":"0","apns-topic":"com.rennevik.app"},"payload":{"content-available":1}}""",
            message["apns"]!.ToJsonString());
        // TimeToLive 3600 becomes the web push TTL header.
        Assert.Equal("""{"headers":{"TTL":"3600"},"data":{"k":"v"}}""", message["webpush"]!.ToJsonString());
        // Without title, data or TTL, the body holds only the token, with no android, apns or
        // webpush block.
        Assert.Equal("""{"token":"device-a"}""", delivered[1].ToJsonString());
    }

    [Fact]
    public async Task NotificationDataMessage_ReachesFcmAsBuilt_WithTheApnsBundleIdAsFallback()
    {
        // The blank FCM IosBundleId plus enabled APNs settings make apns-topic fall back to the
        // APNs BundleId.
        var (_, delivered) = await Push(push => push.SendAsync(new UnifiedPushMessage
        {
            DeviceToken = "device-a", MessageType = PushMessageType.NotificationData, Title = "T", Body = "B", ClickAction = "SHOW_ORDER",
            Sound = "ding", Badge = 3, TimeToLive = 60, CustomData = new() { ["k"] = "v" }
        }), ("Push:FCM:IosBundleId", ""), ("Push:APNs:Enabled", "true"), ("Push:APNs:BundleId", "com.rennevik.apns"));

        JsonNode message = Assert.Single(delivered);
        Assert.Equal("""{"title":"T","body":"B"}""", message["notification"]!.ToJsonString());
        Assert.Equal("SHOW_ORDER", (string)message["android"]!["notification"]!["click_action"]);
        Assert.Equal("""{"headers":{"apns-priority":"5","apns-expiration":"0","apns-topic":"com.rennevik.apns"},"payload":{"alert":{"title":"T","body":"B"},"sound":"ding","content-available":1,"badge":3}}""",
            message["apns"]!.ToJsonString());
        Assert.Equal("""{"headers":{"TTL":"60"},"data":{"k":"v"},"notification":{"title":"T","body":"B","badge":3,"vibrate":[200,100,200],"requireInteraction":true}}""",
            message["webpush"]!.ToJsonString());
        Assert.Equal("""{"k":"v"}""", message["data"]!.ToJsonString());
    }

    [Fact]
    public async Task AccessToken_IsFetchedOnceAndCachedPerServiceAccount()
    {
        // Snapshot of the token count; the two sends below should add exactly one.
        int tokens = standIn.State.AccessTokens.Count;
        using var host = ModuleHost.Start(standIn.Address);
        // Each send gets its own scope but shares the host, and so shares its cache.
        foreach (int _ in new[] { 1, 2 })
        {
            using var scope = host.Services.CreateScope();
            Assert.True((await scope.ServiceProvider.GetRequiredService<IPushService>().SendAsync(new UnifiedPushMessage { DeviceToken = "device-a" })).Success);
        }

        Assert.Equal(tokens + 1, standIn.State.AccessTokens.Count);
        // The cache key is "GoogleAccessToken:" plus the client email from the example key file.
        string cached = await host.Services.GetRequiredService<ICache>().RetrieveAsync<string>("GoogleAccessToken:push-local@renne-local.iam.gserviceaccount.com");
        Assert.Contains(cached, standIn.State.AccessTokens.Keys);
    }

    [Fact]
    public async Task AccessToken_RefusedByTheTokenEndpoint_FailsTheSend()
    {
        JsonNode key = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "service-account.json")))!;
        key["private_key"] = RSA.Create(2048).ExportPkcs8PrivateKeyPem();
        File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "other-key.json"), key.ToJsonString());

        var (result, delivered) = await Push(push => push.SendAsync(new UnifiedPushMessage { DeviceToken = "device-a" }), ("Push:FCM:JsonKeyFilePath", "other-key.json"));

        Assert.Equal("FCM_ERROR", result.ErrorCode);
        // The failure text from the token step surfaces in ErrorMessage, and nothing is sent.
        Assert.Contains("获取 Access Token 失败", result.ErrorMessage);
        Assert.Empty(delivered);
    }
}
