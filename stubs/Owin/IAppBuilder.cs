// Stand-in for the OWIN application builder (package Owin): the pipeline that a Startup class fills and that
// WebApp.Start serves. Here it takes only HttpMessageHandlers, the form in which UseWebApi hands over Web API.
namespace Owin
{
    public interface IAppBuilder
    {
        IAppBuilder Use(object middleware, params object[] args);
    }
}
