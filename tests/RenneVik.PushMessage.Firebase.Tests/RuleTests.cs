using System.Collections.Concurrent;
using RenneVik.Extensions;
using RenneVik.PushMessage.Firebase.Response;
using RenneVik.PushMessage.Service;
using Xunit;

namespace RenneVik.PushMessage.Firebase.Tests;

public class RuleTests
{
    [Theory]
    [InlineData("INVALID_ARGUMENT", "请求参数无效。")]
    [InlineData("unregistered", "设备令牌已失效。")]
    [InlineData("messaging/registration-token-not-registered", "Admin SDK：注册令牌未注册。")]
    [InlineData("401", "未授权：")]
    [InlineData(" ", "未知错误：错误代码为空。")]
    [InlineData(null, "未知错误：错误代码为空。")]
    [InlineData("Odd_Code", "未知的FCM错误代码：'Odd_Code'。")]
    public void FcmErrorDescription_MapsFcmAdminSdkAndHttpCodes(string status, string expectedStart)
    {
        Assert.StartsWith(expectedStart, new FcmError { Status = status }.Description);
    }

    [Fact]
    public void FcmSendResponse_MessageIdIsTheLastSegmentOfName()
    {
        var response = new FcmSendResponse { Name = "projects/p/messages/0:123" };
        Assert.Equal("0:123", response.MessageId);
        Assert.True(response.IsSuccess);

        Assert.Equal(string.Empty, new FcmSendResponse { Name = "projects/p/messages/" }.MessageId);
        Assert.Equal(string.Empty, new FcmSendResponse { Name = "no-slash" }.MessageId);
        Assert.False(new FcmSendResponse { Name = "no-slash" }.IsSuccess);
        Assert.False(new FcmSendResponse { Name = "projects/p/messages/1", Error = new FcmError { Code = 404 } }.IsSuccess);
        Assert.False(new FcmSendResponse { Error = new FcmError { Code = 404, Status = "NOT_FOUND" } }.IsSuccess);
    }

    [Fact]
    public void HasVal_IsFalseForEmptyTextEmptyCollectionsAndNull()
    {
        Assert.False("".HasVal());
        Assert.True(" ".HasVal());
        Assert.False(((string)null).HasVal());
        Assert.True("x".HasVal());
        Assert.False(new List<string>().HasVal());
        Assert.False(((Dictionary<string, object>)null).HasVal());
        Assert.True(new ConcurrentBag<string> { "x" }.HasVal());
        Assert.True(Enumerable.Range(0, 1).HasVal());
        Assert.False(((AndroidConfig)null).HasVal());
        Assert.True(new AndroidConfig().HasVal());
    }

    [Fact]
    public void GetDescription_GivesTheWireStringOrElseTheName()
    {
        Assert.Equal("PRIORITY_HIGH", NotificationPriority.High.GetDescription());
        Assert.Equal("IF_PRIORITY_LOWERED", NotificationProxy.IfPriorityLowered.GetDescription());
        Assert.Equal("7", ((Visibility)7).GetDescription());
    }

    [Fact]
    public void IsSimpleType_TakesScalarsTheirNullablesAndText()
    {
        foreach (Type type in new[] { typeof(int), typeof(long?), typeof(bool), typeof(string), typeof(decimal), typeof(DateTime), typeof(Guid), typeof(Visibility) })
        {
            Assert.True(type.IsSimpleType(), type.Name);
        }
        foreach (Type type in new[] { typeof(object), typeof(int[]), typeof(Dictionary<string, object>), new { a = 1 }.GetType() })
        {
            Assert.False(type.IsSimpleType(), type.Name);
        }
    }

    [Fact]
    public void DeepCopy_CopiesTheWholeGraphAndKeepsValueTypes()
    {
        var nested = new Dictionary<string, object> { ["n"] = 1 };
        var message = new UnifiedPushMessage
        {
            DeviceTokens = ["a", "b"],
            CustomData = new() { ["id"] = 42, ["meta"] = new { tags = new[] { "x" } }, ["nested"] = nested }
        };

        UnifiedPushMessage copy = message.DeepCopy();
        copy.DeviceToken = "a";
        copy.DeviceTokens.Add("c");
        ((Dictionary<string, object>)copy.CustomData["nested"])["n"] = 2;

        Assert.Null(message.DeviceToken);
        Assert.Equal(["a", "b"], message.DeviceTokens);
        Assert.Equal(1, nested["n"]);
        Assert.Equal(42, copy.CustomData["id"]);
        Assert.Equal(message.CustomData["meta"].GetType(), copy.CustomData["meta"].GetType());
        Assert.NotSame(message.CustomData["meta"], copy.CustomData["meta"]);
    }
}
