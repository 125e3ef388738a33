// Stand-in for the OWIN self-host (packages Microsoft.Owin.Hosting and Microsoft.Owin.Host.HttpListener):
// WebApp.Start<TStartup>(url) runs TStartup.Configuration(IAppBuilder) and serves the pipeline it built at url with
// System.Net.HttpListener, handing each request as an HttpRequestMessage to the handler that the Startup put in (Web
// API's HttpServer) and writing its HttpResponseMessage back. Disposing the result stops the listener.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Owin;

namespace Microsoft.Owin.Hosting
{
    /// <summary>
    /// Start creates a fresh Startup instance, lets its Configuration fill an AppBuilder, and gives
    /// the handler that was put in to a Server. The Server's background thread accepts contexts
    /// until the listener closes and serves each one on the thread pool. Each request is converted,
    /// sent through an HttpMessageInvoker, and its status, headers (except those the listener sets
    /// itself) and body are copied back. A failure sets status 500, and the response is closed in
    /// every case.
    /// </summary>
    public static class WebApp
    {
        public static IDisposable Start<TStartup>(string url)
        {
            var builder = new AppBuilder();
            var configuration = typeof(TStartup).GetMethod("Configuration", new[] { typeof(IAppBuilder) })
                ?? throw new MissingMethodException(typeof(TStartup).FullName, "Configuration");
            configuration.Invoke(Activator.CreateInstance<TStartup>(), new object[] { builder });
            return new Server(url, builder.Handler);
        }

        private class AppBuilder : IAppBuilder
        {
            public HttpMessageHandler Handler { get; private set; }

            public IAppBuilder Use(object middleware, params object[] args)
            {
                // Each Use replaces the handler, so only the last one put in serves, and anything
                // but an HttpMessageHandler throws; Katana instead chains every middleware and
                // also accepts delegates and types.
                Handler = middleware as HttpMessageHandler
                    ?? throw new NotSupportedException("This OWIN stand-in serves Web API handlers only.");
                return this;
            }
        }

        private class Server : IDisposable
        {
            private static readonly HashSet<string> listenerHeaders =
                new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "Content-Length", "Content-Type", "Transfer-Encoding", "Keep-Alive" };

            private readonly HttpListener listener = new HttpListener();
            private readonly HttpMessageInvoker invoker;

            public Server(string url, HttpMessageHandler handler)
            {
                invoker = new HttpMessageInvoker(handler ?? throw new InvalidOperationException("The Startup put nothing into the pipeline."));
                listener.Prefixes.Add(url);
                listener.Start();
                new Thread(Listen) { IsBackground = true, Name = "WebApp " + url }.Start();
            }

            private void Listen()
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (Exception) when (!listener.IsListening)
                    {
                        return;
                    }
                    catch (HttpListenerException)
                    {
                        continue;
                    }
                    Task.Run(() => Serve(context));
                }
            }

            private async Task Serve(HttpListenerContext context)
            {
                var response = context.Response;
                try
                {
                    using (var request = ToRequestMessage(context.Request))
                    using (var answer = await invoker.SendAsync(request, CancellationToken.None))
                    {
                        response.StatusCode = (int)answer.StatusCode;
                        response.StatusDescription = answer.ReasonPhrase ?? answer.StatusCode.ToString();
                        var headers = answer.Headers.AsEnumerable();
                        if (answer.Content != null)
                            headers = headers.Concat(answer.Content.Headers);
                        foreach (var header in headers.Where(h => !listenerHeaders.Contains(h.Key)))
                            response.AddHeader(header.Key, string.Join(", ", header.Value));
                        byte[] body = answer.Content == null ? new byte[0] : await answer.Content.ReadAsByteArrayAsync();
                        if (answer.Content?.Headers.ContentType != null)
                            response.ContentType = answer.Content.Headers.ContentType.ToString();
                        response.ContentLength64 = body.Length;
                        response.OutputStream.Write(body, 0, body.Length);
                    }
                }
                catch (Exception)
                {
                    response.StatusCode = (int)HttpStatusCode.InternalServerError;
                }
                finally
                {
                    response.Close();
                }
            }

            private static HttpRequestMessage ToRequestMessage(HttpListenerRequest request)
            {
                var message = new HttpRequestMessage(new HttpMethod(request.HttpMethod), request.Url);
                if (request.HasEntityBody)
                    message.Content = new StreamContent(request.InputStream);
                foreach (string name in request.Headers)
                {
                    var values = request.Headers.GetValues(name);
                    if (!message.Headers.TryAddWithoutValidation(name, values))
                        message.Content?.Headers.TryAddWithoutValidation(name, values);
                }
                return message;
            }

            public void Dispose()
            {
                listener.Close();
                invoker.Dispose();
            }
        }
    }
}
