/*
 * Start replaces any running listener and hands it to ListenAsync, which accepts requests until
 * Stop closes it. ListenAsync passes each request to HandleAsync on its own task, so requests run
 * concurrently. HandleAsync authenticates first and only then routes. A deployment loads the saved
 * configuration, saves the uploaded zip to a temporary file and adds a history record. It then
 * runs DeployService while it streams every log line both to the LogHandler and to the client.
 * _listener, _token and _log are shared between Start, Stop and all running request tasks.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using AltaVo.Models;

namespace AltaVo.Services;

/// <summary>
/// The Cloud Agent: the server side of RemoteDeployClient on http://*:port/. Every request carries
/// "Authorization: Bearer token", either the master token given to Start or a user's token from AgentUsers (read from
/// the saved configuration at each request); a user's token makes that user the deployer. GET /api/ping answers,
/// GET /api/sites lists the local IIS sites as a JSON array, and POST /api/deploy takes the raw zip with the X-Project-Name,
/// X-Iis-Type, X-Parent-Site, X-Iis-Port and X-Deployer-Name headers, deploys it through DeployService with this
/// machine's configuration, and streams the log back as text lines, progress as "[PROGRESS:n] message".
/// </summary>
public class CloudAgentServer
{
    /// <summary>
    /// Called from thread-pool tasks, so a receiver that updates UI has to marshal the call itself.
    /// </summary>
    public delegate void LogHandler(string message);

    /// <summary>
    /// Null while stopped. ListenAsync gets its own listener instance, so a replaced listener's
    /// loop ends when that listener is closed.
    /// </summary>
    private HttpListener? _listener;
    private string _token = string.Empty;
    /// <summary>
    /// A no-op default lets Stop log before any Start without a null check.
    /// </summary>
    private LogHandler _log = message => { };

    public void Start(int port, string token, LogHandler log)
    {
        // Stopping first means a second Start closes the old listener, so its ListenAsync loop
        // ends.
        Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://*:{port}/");
        // Throws if the prefix cannot be registered (e.g. the port is taken or the "*" prefix
        // lacks a URL reservation). In that case _token, _log and _listener keep their stopped
        // state.
        listener.Start();
        _token = token;
        _log = log;
        _listener = listener;
        log($"[AGENT] Cloud Agent is listening on http://*:{port}/");
        // Not awaited: Start returns as soon as the listener runs.
        Task.Run(() => ListenAsync(listener));
    }

    public void Stop()
    {
        // Taking and clearing the field before Close makes a second Stop do nothing and log
        // nothing.
        HttpListener? listener = _listener;
        _listener = null;
        if (listener != null)
        {
            listener.Close();
            _log("[AGENT] Cloud Agent stopped.");
        }
    }

    private async Task ListenAsync(HttpListener listener)
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                // GetContextAsync throws once the listener is closed; the catch below ends the
                // loop then.
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                // Stop closed the listener.
                return;
            }
            // Not awaited, so a long deployment doesn't hold up other requests; HandleAsync
            // catches its own exceptions.
            _ = Task.Run(() => HandleAsync(context));
        }
    }

    private async Task HandleAsync(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        HttpListenerResponse response = context.Response;
        // Example: "GET /api/sites/" becomes "GET /api/sites"; the routes below compare it
        // case-insensitively.
        string route = $"{request.HttpMethod} {request.Url?.AbsolutePath.TrimEnd('/')}";
        try
        {
            // Authentication comes before routing, so an unknown path without a valid token gets
            // 401, not 404.
            if (!Authenticate(request.Headers["Authorization"], out string userName))
            {
                _log($"[AGENT] Refused {route} from {request.RemoteEndPoint}: invalid access token.");
                WriteText(response, 401, "Invalid access token.");
            }
            else if (route.Equals("GET /api/ping", StringComparison.OrdinalIgnoreCase))
            {
                WriteText(response, 200, "pong");
            }
            else if (route.Equals("GET /api/sites", StringComparison.OrdinalIgnoreCase))
            {
                WriteText(response, 200, JsonSerializer.Serialize(IisDeployer.GetExistingWebSites(msg => _log(msg))), "application/json");
            }
            else if (route.Equals("POST /api/deploy", StringComparison.OrdinalIgnoreCase))
            {
                await DeployAsync(request, response, userName);
            }
            else
            {
                WriteText(response, 404, "Not found.");
            }
        }
        catch (Exception ex)
        {
            // Errors are only logged; the finally still closes the response.
            _log($"[AGENT ERROR] {route}: {ex.Message}");
        }
        finally
        {
            try
            {
                // Close can throw when the client has already disconnected; that is ignored.
                response.Close();
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// userName is the user whose token matched, or empty for the master token.
    /// </summary>
    private bool Authenticate(string? authorization, out string userName)
    {
        userName = string.Empty;
        // The scheme is matched case-insensitively and the 7-character "Bearer " prefix is
        // removed, so "bearer abc " yields "abc". A missing header yields an empty token.
        string token = authorization != null && authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)
            ? authorization.Substring(7).Trim()
            : string.Empty;
        // An empty token is refused before any comparison, so an empty master or user token can
        // never match.
        if (token.Length == 0) return false;
        if (token == _token) return true;
        // Users are read from the saved configuration on each request, so added or removed tokens
        // take effect without a restart. If two users share a token, the first in enumeration
        // order wins.
        foreach (var pair in ConfigManager.LoadConfig().AgentUsers)
        {
            if (pair.Value == token)
            {
                userName = pair.Key;
                return true;
            }
        }
        return false;
    }

    private async Task DeployAsync(HttpListenerRequest request, HttpListenerResponse response, string userName)
    {
        AppConfig config = ConfigManager.LoadConfig();
        string projectName = request.Headers["X-Project-Name"] ?? string.Empty;
        if (!config.IsValid() || string.IsNullOrWhiteSpace(projectName))
        {
            _log("[AGENT] Refused deployment: the agent's configuration is incomplete or the project name is missing.");
            WriteText(response, 400, "The agent's system configuration is incomplete or the project name is missing.");
            return;
        }

        // Any value other than "NewSite", a missing header included, means a sub-application.
        bool isSubApp = !"NewSite".Equals(request.Headers["X-Iis-Type"], StringComparison.OrdinalIgnoreCase);
        string parentSite = request.Headers["X-Parent-Site"] ?? "Default Web Site";
        // A missing or unparsable port leaves 0; the port is only used for a new site.
        int.TryParse(request.Headers["X-Iis-Port"], out int port);
        // A user's token decides the deployer name; only the master token takes the name from the
        // header.
        string deployer = userName.Length > 0 ? userName : request.Headers["X-Deployer-Name"] ?? string.Empty;

        // A GUID name keeps concurrent deployments from writing to the same temporary file.
        string zipPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".zip");
        using (FileStream file = File.Create(zipPath))
        {
            // The whole body is on disk before deployment starts.
            await request.InputStream.CopyToAsync(file);
        }
        _log($"[AGENT] Deployment of '{projectName}' requested by '{deployer}' from {request.RemoteEndPoint}.");

        // A sub-application stores the project name as its alias and a new site stores its port.
        // Both deploy into ProjectsRoot\projectName.
        var record = new DeployRecord
        {
            ProjectName = projectName,
            PhysicalPath = Path.Combine(config.ProjectsRoot, projectName),
            IisType = isSubApp ? "SubApp" : "NewSite",
            IisParentSite = isSubApp ? parentSite : string.Empty,
            IisAliasOrPort = isSubApp ? projectName : port.ToString(),
            Status = "Deploying...",
            Deployer = deployer
        };
        DeployHistoryManager.AddRecord(record);

        // Chunked transfer sends each line as it is written, without a known length. The UTF-8
        // encoder without a BOM keeps the first line unprefixed.
        response.ContentType = "text/plain; charset=utf-8";
        response.SendChunked = true;
        using (var writer = new StreamWriter(response.OutputStream, new UTF8Encoding(false)) { AutoFlush = true })
        {
            // Serializes writes to the shared writer in case the log and progress callbacks
            // overlap.
            object gate = new object();
            void Write(string line)
            {
                _log(line);
                lock (gate)
                {
                    try
                    {
                        writer.WriteLine(line);
                    }
                    catch (Exception)
                    {
                        // The client has gone; the deployment goes on.
                    }
                }
            }

            // A progress call with 40 and "Copying files" reaches the client as "[PROGRESS:40]
            // Copying files".
            bool success = await DeployService.DeployAsync(config, record, zipPath, isSubApp, parentSite, port,
                msg => Write(msg), (percent, msg) => Write($"[PROGRESS:{percent}] {msg}"));
            File.Delete(zipPath);
            // The status code is already sent with the streamed body, so this last line is how the
            // client learns the outcome.
            Write(success ? $"[AGENT] Project '{projectName}' deployed successfully." : $"[AGENT] Deployment of '{projectName}' failed and was rolled back.");
        }
    }

    /// <summary>
    /// Sets the status, type and length before writing the body, so it is called once per response
    /// and before anything else is written.
    /// </summary>
    private static void WriteText(HttpListenerResponse response, int statusCode, string text, string contentType = "text/plain; charset=utf-8")
    {
        byte[] body = Encoding.UTF8.GetBytes(text);
        response.StatusCode = statusCode;
        response.ContentType = contentType;
        response.ContentLength64 = body.Length;
        response.OutputStream.Write(body, 0, body.Length);
    }
}
