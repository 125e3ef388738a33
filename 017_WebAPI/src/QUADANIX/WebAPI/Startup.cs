/*
 * OWIN startup that sets the Web API routes for the server iWebAPI starts, and removes the XML
 * formatter so responses are JSON.
 */
using Owin;
using System.Web.Http;

namespace QUADANIX.WebAPI
{
    public class Startup
    {
        public void Configuration(IAppBuilder appBuilder)
        {
            HttpConfiguration config = new HttpConfiguration();
            // Registered first, so a path with three segments after api, such as
            // api/QUADANIX/Update/x, matches this route.
            config.Routes.MapHttpRoute(
                name: "ApiWithAction",
                routeTemplate: "api/{controller}/{action}/{id}",
                defaults: new { id = RouteParameter.Optional });

            config.Routes.MapHttpRoute(
                name: "ApiDefault",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional });

            config.Formatters.Remove(config.Formatters.XmlFormatter);
            appBuilder.UseWebApi(config);
        }
    }
}
