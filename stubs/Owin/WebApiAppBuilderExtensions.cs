// Stand-in for Web API's OWIN integration (package Microsoft.AspNet.WebApi.Owin): puts Web API's own in-memory server
// (System.Web.Http.HttpServer, from Microsoft.AspNet.WebApi.Core) into the OWIN pipeline.
using System.Web.Http;

namespace Owin
{
    public static class WebApiAppBuilderExtensions
    {
        public static IAppBuilder UseWebApi(this IAppBuilder builder, HttpConfiguration configuration)
        {
            return builder.Use(new HttpServer(configuration));
        }
    }
}
