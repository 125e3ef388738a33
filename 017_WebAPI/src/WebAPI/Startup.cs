/*
 * Builds the Web API pipeline for the OWIN host: a token check on every request, two routes and
 * output without XML.
 */
using Owin;
using System.Web.Http;

namespace WebAPI
{
    public class Startup
    {
        public void Configuration(IAppBuilder appBuilder)
        {
            var config = new HttpConfiguration();

            // Message handlers run before routing, so every request reaches the token check before
            // any controller action is selected.
            config.MessageHandlers.Add(new TokenValidationHandler());

            // Mapped first so "api/quadanix/login" resolves to an action name rather than an id.
            config.Routes.MapHttpRoute(
                name: "ApiWithAction",
                routeTemplate: "api/{controller}/{action}/{id}",
                defaults: new { id = RouteParameter.Optional });

            config.Routes.MapHttpRoute(
                name: "ApiDefault",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional });

            // With the XML formatter removed, responses are written by the remaining formatters,
            // in practice as JSON.
            config.Formatters.Remove(config.Formatters.XmlFormatter);

            appBuilder.UseWebApi(config);
        }
    }
}
