/*
 * Enables and configures IIS on the local machine. IsIisInstalled checks for the inetsrv folder
 * under the system directory, and EnableIisAndAspNet45 runs dism.exe with either Windows Server or
 * Windows client feature names, picked from the registry's InstallationType. The remaining methods
 * use a ServerManager from Microsoft.Web.Administration to list sites, read a site's HTTP port,
 * and create or update either a sub-application under an existing site or a standalone site. Each
 * writing method opens its own ServerManager and, when the requested pool is ".NET v4.5", prepares
 * that pool in the same manager, so one CommitChanges saves the pool and the site edits together.
 * Errors go to the caller's LogHandler, and the methods return false, 80 or a partial list instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Web.Administration;
using Microsoft.Win32;

namespace AltaVo.Services
{
    public class IisDeployer
    {
        /// <summary>
        /// Callback that receives each status or error line. Every public method reports through
        /// it, so the caller decides where the text appears.
        /// </summary>
        public delegate void LogHandler(string message);

        /// <summary>
        /// Returns true when %SystemRoot%\System32\inetsrv exists. It only checks for the folder
        /// and does not query the IIS service. EnableIisAndAspNet45 reuses it as its success test.
        /// </summary>
        public static bool IsIisInstalled()
        {
            string inetSrvPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "inetsrv");
            return Directory.Exists(inetSrvPath);
        }

        /// <summary>
        /// Reads InstallationType under HKLM\Software\Microsoft\Windows NT\CurrentVersion. A
        /// missing key, a missing value or any exception yields false, and false selects the client
        /// feature list in EnableIisAndAspNet45.
        /// </summary>
        private static bool IsWindowsServer()
        {
            try
            {
                using (RegistryKey? key = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion"))
                {
                    if (key != null)
                    {
                        object? productType = key.GetValue("InstallationType");
                        // string.Contains here is ordinal and case-sensitive, so only a value
                        // holding "Server" with that exact casing counts as a server.
                        if (productType != null && productType.ToString()!.Contains("Server"))
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Runs DISM once for the whole feature set and waits for it to finish. Success is decided
        /// by IsIisInstalled afterwards, not by DISM's exit code, which is only logged. So a
        /// machine that already had inetsrv reports true even if DISM returned non-zero. Returns
        /// false if the process cannot start or anything throws.
        /// </summary>
        public static bool EnableIisAndAspNet45(LogHandler log)
        {
            try
            {
                log.Invoke("[IIS] Starting IIS and ASP.NET activation process via DISM...");

                string featuresCmd;
                if (IsWindowsServer())
                {
                    log.Invoke("[IIS] Windows Server detected. Configuring Server-specific feature names...");
                    // Server role names. /all also enables any parent features these need, and
                    // /norestart stops DISM from rebooting the machine while this program is
                    // running.
                    featuresCmd = "/online /enable-feature /featurename:Web-Server " +
                                  "/featurename:Web-WebServer " +
                                  "/featurename:Web-Common-Http " +
                                  "/featurename:Web-Static-Content " +
                                  "/featurename:Web-Default-Doc " +
                                  "/featurename:Web-Dir-Browsing " +
                                  "/featurename:Web-Http-Errors " +
                                  "/featurename:Web-App-Dev " +
                                  "/featurename:Web-Asp-Net45 " +
                                  "/featurename:Web-Net-Ext45 " +
                                  "/featurename:Web-ISAPI-Ext " +
                                  "/featurename:Web-ISAPI-Filter " +
                                  "/featurename:Web-Mgmt-Tools " +
                                  "/featurename:Web-Mgmt-Console " +
                                  "/norestart /all";
                }
                else
                {
                    log.Invoke("[IIS] Windows Client (10/11) detected. Configuring Client-specific feature names...");
                    // The same feature set under the optional-feature names used by client
                    // editions.
                    featuresCmd = "/online /enable-feature /featurename:IIS-WebServerRole " +
                                  "/featurename:IIS-WebServer " +
                                  "/featurename:IIS-CommonHttpFeatures " +
                                  "/featurename:IIS-StaticContent " +
                                  "/featurename:IIS-DefaultDocument " +
                                  "/featurename:IIS-DirectoryBrowsing " +
                                  "/featurename:IIS-HttpErrors " +
                                  "/featurename:IIS-ApplicationDevelopment " +
                                  "/featurename:IIS-ASPNET45 " +
                                  "/featurename:IIS-NetFxExtensibility45 " +
                                  "/featurename:IIS-ISAPIExtensions " +
                                  "/featurename:IIS-ISAPIFilter " +
                                  "/featurename:IIS-WebServerManagementTools " +
                                  "/featurename:IIS-ManagementConsole " +
                                  "/norestart /all";
                }

                // Output can only be redirected when UseShellExecute is false. DISM online
                // servicing needs elevation, and nothing here requests it, so the calling process
                // must already run as administrator.
                ProcessStartInfo startInfo = new ProcessStartInfo
                {
                    FileName = "dism.exe",
                    Arguments = featuresCmd,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                };

                using (Process? p = Process.Start(startInfo))
                {
                    if (p == null)
                    {
                        log.Invoke("[IIS ERROR] Cannot start dism.exe process.");
                        return false;
                    }

                    // Standard output is read to its end before WaitForExit. Waiting first could
                    // block if DISM fills the pipe buffer while nobody reads it.
                    using (StreamReader reader = p.StandardOutput)
                    {
                        string? line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            if (!string.IsNullOrWhiteSpace(line))
                            {
                                // Only lines with "%", "Image Version", "Enabling feature", "[" or
                                // "progress" are forwarded. For example, a line such as "[====
                                // 50.0% ]" passes on both "[" and "%", while blank lines and other
                                // text are dropped.
                                if (line.Contains("%") || line.Contains("Image Version") || line.Contains("Enabling feature") || line.Contains("[") || line.Contains("progress"))
                                {
                                    log.Invoke("[DISM] " + line.Trim());
                                }
                            }
                        }
                    }
                    // Output has already reached end of stream. This wait ensures the process has
                    // exited before ExitCode is read on the next line.
                    p.WaitForExit();

                    log.Invoke($"[IIS] DISM process completed with exit code: {p.ExitCode}");
                    if (IsIisInstalled())
                    {
                        log.Invoke("[IIS] Successfully activated IIS and ASP.NET 4.5 on the system.");
                        return true;
                    }
                    else
                    {
                        log.Invoke("[IIS ERROR] DISM process finished but IIS installation directory was not found.");
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Invoke("[IIS ERROR] Error activating IIS: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns site names in the order ServerManager lists them. It never returns null: on
        /// failure it returns whatever was gathered before the exception, usually an empty list,
        /// and logs a hint about administrator rights.
        /// </summary>
        public static List<string> GetExistingWebSites(LogHandler log)
        {
            List<string> siteNames = new List<string>();
            try
            {
                using (ServerManager iisManager = new ServerManager())
                {
                    foreach (Site s in iisManager.Sites)
                    {
                        siteNames.Add(s.Name);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Invoke("[IIS ERROR] Cannot read Website list from IIS: " + ex.Message);
                log.Invoke("[IIS WARNING] Make sure the application is running as Administrator.");
            }
            return siteNames;
        }

        /// <summary>
        /// Finds the site by name, ignoring case, and returns the port of its first binding with
        /// protocol "http". A null or empty name, an unknown site, a site with only non-http
        /// bindings, or any exception all give 80, so a caller cannot tell a real port 80 from a
        /// fallback.
        /// </summary>
        public static int GetWebSitePort(string siteName)
        {
            try
            {
                if (string.IsNullOrEmpty(siteName)) return 80;

                using (ServerManager iisManager = new ServerManager())
                {
                    Site? site = iisManager.Sites.FirstOrDefault(s => s.Name.Equals(siteName, StringComparison.OrdinalIgnoreCase));
                    if (site != null)
                    {
                        Binding? httpBinding = site.Bindings.FirstOrDefault(b => b.Protocol.Equals("http", StringComparison.OrdinalIgnoreCase));
                        if (httpBinding != null)
                        {
                            return httpBinding.EndPoint.Port;
                        }
                    }
                }
            }
            catch
            {
            }
            return 80; // Return default port 80 if error
        }

        /// <summary>
        /// Creates or updates the application "/alias" under an existing site. Preconditions are
        /// that physicalPath exists and that the parent site exists; otherwise it returns false
        /// before anything is changed. All changes, including any new pool, are saved by the single
        /// CommitChanges.
        /// </summary>
        public static bool DeployAsApplication(string parentSiteName, string alias, string physicalPath, string appPoolName, LogHandler log)
        {
            try
            {
                if (!Directory.Exists(physicalPath))
                {
                    log.Invoke("[IIS ERROR] Web physical directory does not exist: " + physicalPath);
                    return false;
                }

                log.Invoke($"[IIS] Connecting to IIS to create Sub-Application '{alias}' under Website '{parentSiteName}'...");
                using (ServerManager iisManager = new ServerManager())
                {
                    Site? targetSite = iisManager.Sites.FirstOrDefault(s => s.Name.Equals(parentSiteName, StringComparison.OrdinalIgnoreCase));
                    if (targetSite == null)
                    {
                        log.Invoke("[IIS ERROR] Parent Website '" + parentSiteName + "' not found on IIS.");
                        return false;
                    }

                    // The pool is checked or created only when the name is ".NET v4.5", ignoring
                    // case. Any other name is assigned as given without checking that the pool
                    // exists. A null appPoolName throws here and ends in the catch with false.
                    if (appPoolName.Equals(".NET v4.5", StringComparison.OrdinalIgnoreCase))
                    {
                        EnsureNet45AppPool(iisManager, log);
                    }

                    // Strips every leading slash and adds one back, so "Shop", "/Shop" and
                    // "//Shop" all become "/Shop". The lookup below then ignores case.
                    string appPath = "/" + alias.TrimStart('/');
                    Application? existingApp = targetSite.Applications.FirstOrDefault(a => a.Path.Equals(appPath, StringComparison.OrdinalIgnoreCase));

                    if (existingApp != null)
                    {
                        log.Invoke("[IIS] Sub-Application '" + appPath + "' already exists. Updating physical path to: " + physicalPath);
                        // An existing application has its root virtual directory repointed. Its
                        // pool is replaced only when a non-empty pool name was given, otherwise
                        // the current pool stays.
                        existingApp.VirtualDirectories["/"].PhysicalPath = physicalPath;
                        if (!string.IsNullOrEmpty(appPoolName))
                        {
                            existingApp.ApplicationPoolName = appPoolName;
                        }
                    }
                    else
                    {
                        log.Invoke("[IIS] Creating new Sub-Application '" + appPath + "' with physical path: " + physicalPath);
                        // Applications.Add creates the application with its root virtual directory
                        // at physicalPath. With an empty pool name, ApplicationPoolName is left
                        // unset and IIS's default applies.
                        var newApp = targetSite.Applications.Add(appPath, physicalPath);
                        if (!string.IsNullOrEmpty(appPoolName))
                        {
                            newApp.ApplicationPoolName = appPoolName;
                        }
                    }

                    // Nothing reaches the IIS configuration until this call. If it throws, the
                    // catch below logs the error and returns false.
                    iisManager.CommitChanges();
                    log.Invoke("[IIS] Successfully deployed Sub-Application '" + alias + "' on IIS.");
                    
                    // Giải hoặc: Lấy port HTTP mặc định của trang web cha để lập URL truy cập chính xác (tránh lỗi Port 80 bị chiếm dụng)
                    Binding? httpBinding = targetSite.Bindings.FirstOrDefault(b => b.Protocol.Equals("http", StringComparison.OrdinalIgnoreCase));
                    string portSuffix = httpBinding != null ? $":{httpBinding.EndPoint.Port}" : "";
                    if (httpBinding?.EndPoint.Port == 80) portSuffix = "";
                    
                    log.Invoke("[IIS] Access URL: http://localhost" + portSuffix + "/" + alias);
                }

                return true;
            }
            catch (Exception ex)
            {
                log.Invoke("[IIS ERROR] Cannot deploy Sub-Application: " + ex.Message);
                log.Invoke("[IIS ERROR] Make sure the application is running as Administrator and IIS is installed.");
                return false;
            }
        }

        /// <summary>
        /// Creates or updates the site named siteName. For an existing site it repoints the root
        /// directory, rebinds the first http binding to the port and sets the pool, with no
        /// port-conflict check. A new site is refused when any site already has an http binding on
        /// that port.
        /// </summary>
        public static bool DeployAsNewWebSite(string siteName, int port, string physicalPath, string appPoolName, LogHandler log)
        {
            try
            {
                if (!Directory.Exists(physicalPath))
                {
                    log.Invoke("[IIS ERROR] Web physical directory does not exist: " + physicalPath);
                    return false;
                }

                log.Invoke($"[IIS] Connecting to IIS to create new Website '{siteName}' on Port '{port}'...");
                using (ServerManager iisManager = new ServerManager())
                {
                    if (appPoolName.Equals(".NET v4.5", StringComparison.OrdinalIgnoreCase))
                    {
                        EnsureNet45AppPool(iisManager, log);
                    }

                    Site? existingSite = iisManager.Sites.FirstOrDefault(s => s.Name.Equals(siteName, StringComparison.OrdinalIgnoreCase));

                    if (existingSite != null)
                    {
                        log.Invoke("[IIS] Website '" + siteName + "' already exists. Updating physical path to: " + physicalPath);
                        // Applications["/"] is the site's root application, and its
                        // VirtualDirectories["/"] holds the site's content path.
                        existingSite.Applications["/"].VirtualDirectories["/"].PhysicalPath = physicalPath;

                        Binding? httpBinding = existingSite.Bindings.FirstOrDefault(b => b.Protocol.Equals("http", StringComparison.OrdinalIgnoreCase));
                        if (httpBinding != null)
                        {
                            // "*:{port}:" means all unassigned addresses, the given port and no
                            // host header; port 8081 gives "*:8081:". Only the first http binding
                            // is rewritten, and a site without one gets no binding added.
                            httpBinding.BindingInformation = $"*:{port}:";
                        }

                        if (!string.IsNullOrEmpty(appPoolName))
                        {
                            existingSite.Applications["/"].ApplicationPoolName = appPoolName;
                        }
                    }
                    else
                    {
                        // Checks http bindings of every site, not https. Returning here skips
                        // CommitChanges, so a pool that EnsureNet45AppPool added to this manager
                        // is discarded as well.
                        foreach (Site s in iisManager.Sites)
                        {
                            foreach (Binding b in s.Bindings)
                            {
                                if (b.Protocol.Equals("http", StringComparison.OrdinalIgnoreCase) && b.EndPoint.Port == port)
                                {
                                    log.Invoke($"[IIS WARNING] Port {port} is already in use by Website '{s.Name}'. Please choose a different Port.");
                                    return false;
                                }
                            }
                        }

                        log.Invoke($"[IIS] Creating new Website '{siteName}' on Port {port}...");
                        // Adds the site with one http binding on all addresses and its root
                        // application at physicalPath.
                        Site newSite = iisManager.Sites.Add(siteName, "http", $"*:{port}:", physicalPath);
                        if (!string.IsNullOrEmpty(appPoolName))
                        {
                            newSite.Applications["/"].ApplicationPoolName = appPoolName;
                        }
                    }

                    iisManager.CommitChanges();
                    log.Invoke("[IIS] Successfully deployed new Website '" + siteName + "' on IIS.");
                    log.Invoke($"[IIS] Access URL: http://localhost:{port}/");
                }

                return true;
            }
            catch (Exception ex)
            {
                log.Invoke("[IIS ERROR] Cannot deploy new Website: " + ex.Message);
                log.Invoke("[IIS ERROR] Make sure the application is running as Administrator and IIS is installed.");
                return false;
            }
        }

        /// <summary>
        /// Works on the caller's ServerManager and never commits itself; the caller's CommitChanges
        /// saves its changes. A new pool gets CLR v4.0 in Integrated mode. For an existing pool
        /// only a different runtime version is corrected, and the pipeline mode is left as it is.
        /// Failures are logged as a warning and swallowed, so the deployment goes on.
        /// </summary>
        private static void EnsureNet45AppPool(ServerManager serverManager, LogHandler log)
        {
            try
            {
                ApplicationPool? appPool = serverManager.ApplicationPools.FirstOrDefault(p => p.Name.Equals(".NET v4.5", StringComparison.OrdinalIgnoreCase));
                if (appPool == null)
                {
                    log.Invoke("[IIS] Application Pool '.NET v4.5' not found. Initializing new Application Pool...");
                    appPool = serverManager.ApplicationPools.Add(".NET v4.5");
                    // "v4.0" is the CLR version that ASP.NET 4.5 applications run on, which is why
                    // a pool named for 4.5 is set to v4.0.
                    appPool.ManagedRuntimeVersion = "v4.0";
                    appPool.ManagedPipelineMode = ManagedPipelineMode.Integrated;
                    log.Invoke("[IIS] Successfully created Application Pool '.NET v4.5' (Managed CLR v4.0, Integrated).");
                }
                else
                {
                    log.Invoke("[IIS] Confirmed Application Pool '.NET v4.5' exists.");
                    if (appPool.ManagedRuntimeVersion != "v4.0")
                    {
                        appPool.ManagedRuntimeVersion = "v4.0";
                        log.Invoke("[IIS] Updated ManagedRuntimeVersion of '.NET v4.5' to v4.0.");
                    }
                }
            }
            catch (Exception ex)
            {
                log.Invoke("[IIS WARNING] Cannot check or create Application Pool '.NET v4.5': " + ex.Message);
            }
        }
    }
}
