// Stand-in for the maker's licence server, which LicenseHelper asks
// GET <server>/license/api/license?serialkey=..&product=..&computerid=.. and which answers a good key with the computer
// ID it is registered to. This one always refuses: every request is answered 403 Forbidden, so every check ends in
// FAIL. It listens on 127.0.0.1 (port 18130 by default, or the first argument) and prints each request it refuses.
using System;
using System.Net;
using System.Text;
using System.Threading;

namespace LicenseServer
{
    public static class Program
    {
        /// <summary>Serves at prefix (e.g. "http://127.0.0.1:18130/") until the listener is stopped; log gets each request's path and query.</summary>
        public static HttpListener Start(string prefix, Action<string> log)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    log(context.Request.Url.PathAndQuery);
                    byte[] body = Encoding.UTF8.GetBytes("\"refused\"");
                    context.Response.StatusCode = 403;
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : "18130";
            Start("http://127.0.0.1:" + port + "/", request => Console.WriteLine("refused " + request));
            Console.WriteLine("Licence server stand-in on http://127.0.0.1:" + port + "/ (refuses every request)");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
