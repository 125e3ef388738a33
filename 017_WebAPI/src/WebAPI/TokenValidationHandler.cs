/*
 * Gates every Web API request on a token carried in the Authorization header and checked by
 * TokenService. Only the login and reset-token paths get through without one, because those
 * actions check credentials themselves.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using WebAPI.Services;

namespace WebAPI
{
    public class TokenValidationHandler : DelegatingHandler
    {
        private readonly TokenService _tokenService;

        public TokenValidationHandler()
        {
            _tokenService = new TokenService();
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // This is an exact, case-sensitive path comparison: /api/quadanix/login passes, but
            // /api/QUADANIX/login still needs a token.
            if (request.RequestUri.AbsolutePath == "/api/quadanix/login" || request.RequestUri.AbsolutePath == "/api/quadanix/resettoken")
            {
                return await base.SendAsync(request, cancellationToken);
            }

            if (!request.Headers.Contains("Authorization"))
            {
                return request.CreateResponse(HttpStatusCode.Unauthorized, "Token is missing.");
            }

            // Only the value after the scheme is checked, not the scheme itself. A header that
            // holds a scheme with no value gives null here and is rejected with error code 102.
            var token = request.Headers.Authorization?.Parameter;
            if (token == null || !_tokenService.ValidateToken(token))
            {
                var errorResponse = new { ErrorCode = 102, Message = "Invalid Token" };
                return request.CreateResponse(HttpStatusCode.Unauthorized, errorResponse);
            }
            return await base.SendAsync(request, cancellationToken);
        }
    }
}
