/*
 * Unit checks on the FCM response types, with no host involved. They cover how FcmError turns a
 * status into a description and how FcmSendResponse derives MessageId and IsSuccess from Name and
 * Error.
 */
using RenneVik.PushMessage.Firebase.Response;
using Xunit;

namespace RenneVik.PushMessage.Firebase.Tests;

public class RuleTests
{
    /// <summary>
    /// Covers FCM v1 statuses, Admin SDK codes, HTTP codes, unknown codes, and blank or null input,
    /// which share one description.
    /// </summary>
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
        // StartsWith is used because descriptions continue past the checked prefix.
        Assert.StartsWith(expectedStart, new FcmError { Status = status }.Description);
    }

    [Fact]
    public void FcmSendResponse_MessageIdIsTheLastSegmentOfName()
    {
        // MessageId is the text after the last '/'.
        var response = new FcmSendResponse { Name = "projects/p/messages/0:123" };
        Assert.Equal("0:123", response.MessageId);
        Assert.True(response.IsSuccess);

        // A trailing slash or no slash gives an empty MessageId. Without an id, or with Error set,
        // IsSuccess is false.
        Assert.Equal(string.Empty, new FcmSendResponse { Name = "projects/p/messages/" }.MessageId);
        Assert.Equal(string.Empty, new FcmSendResponse { Name = "no-slash" }.MessageId);
        Assert.False(new FcmSendResponse { Name = "no-slash" }.IsSuccess);
        Assert.False(new FcmSendResponse { Name = "projects/p/messages/1", Error = new FcmError { Code = 404 } }.IsSuccess);
        Assert.False(new FcmSendResponse { Error = new FcmError { Code = 404, Status = "NOT_FOUND" } }.IsSuccess);
    }
}
