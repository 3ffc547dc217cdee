using RenneVik;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace RenneVik.PushMessage.Firebase
{
    /// <summary>
    /// 添加 Google 访问令牌到 FCM 请求的处理程序
    /// </summary>

    public class FcmAuthHandler : DelegatingHandler
    {
        private readonly GoogleAccessTokenProvider _tokenProvider;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FcmAuthHandler(GoogleAccessTokenProvider tokenProvider)
        {
            _tokenProvider = tokenProvider;
        }

        protected override async Task<HttpResponseMessage> SendAsync(
            HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // The token is fetched on every send, with the caller's cancellation token.
            var accessToken = await _tokenProvider.GetAccessTokenAsync(cancellationToken);
            // This replaces any Authorization header the caller set.
            request.Headers.Authorization =
                new AuthenticationHeaderValue("Bearer", accessToken);

            // The header must be set before passing the request on to the inner handler.
            return await base.SendAsync(request, cancellationToken);
        }
    }
}
