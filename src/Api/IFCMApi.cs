/*
 * Declares the FCM v1 send call: the request is posted as a JSON body to the messages:send URL,
 * with projectId filling its placeholder, and the reply parsed as FcmSendResponse.
 */
using Furion.HttpRemote;
using System.Threading.Tasks;
using RenneVik.PushMessage.Firebase.Request;
using RenneVik.PushMessage.Firebase.Response;

namespace RenneVik.PushMessage.Firebase.Api;

[HttpClientName("FcmApi")] // 关联特定客户端
public interface IFCMApi : IHttpDeclarative
{
    /// <summary>
    /// 发送FCM消息
    /// </summary>
    [Post("https://fcm.googleapis.com/v1/projects/{projectId}/messages:send")]
    Task<FcmSendResponse> SendAsync(string projectId, [JsonBody] FcmSendRequest request, CancellationToken cancellationToken = default);
}
