/*
 * Undoes a recorded deployment in a fixed order. It closes executables from the project's Win
 * folder and removes the record's channels from the tag XML, restarting ATDriver Server with a
 * ten-second pause if removal reported success. It then removes the IIS application or site,
 * deletes the project folder, drops the project's database, and saves the record with its new
 * status. Processes are closed before the folder is deleted so their files can be removed.
 * StopProjectWinExe, RemoveWebFromIis and the folder deletion catch their own errors, so those
 * steps log and let the rest continue. Only an exception escaping to the outer catch marks the
 * record "Uninstall Error".
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AltaVo.Models;
using Microsoft.Web.Administration;

namespace AltaVo.Services
{
    public class RollbackManager
    {
        /// <summary>
        /// Callback for progress and error lines. Each class in this namespace declares its own
        /// LogHandler delegate, and these are distinct types.
        /// </summary>
        public delegate void LogHandler(string message);

        /// <summary>
        /// Async only for the one-second delays of the restart. It returns true whenever no
        /// exception reaches the outer catch, even if individual steps logged warnings.
        /// </summary>
        public static async Task<bool> UninstallProjectAsync(AppConfig config, DeployRecord record, LogHandler log)
        {
            try
            {
                log.Invoke("=================== STARTING PROJECT UNINSTALLATION: " + record.ProjectName.ToUpper() + " ===================");

                // BƯỚC 1: ĐÓNG TIẾN TRÌNH WIN EXE CỦA DỰ ÁN
                StopProjectWinExe(record, log);

                // BƯỚC 2: GỠ BỎ CÁC KÊNH ĐÃ ADD KHỎI FILE TAG XML
                if (record.ChannelsAdded != null && record.ChannelsAdded.Count > 0)
                {
                    // The lambda adapts this class's LogHandler to the delegate type the called
                    // method expects, since separate delegate types cannot be passed for one
                    // another directly.
                    bool removed = XmlTagProcessor.RemoveChannelsFromXml(config.TagFilePath, record.ChannelsAdded, msg => log.Invoke(msg));
                    if (removed)
                    {
                        log.Invoke("[PROCESS] Restarting ATDriver Server to update XML...");
                        // Stop and Start results are ignored, so a failed restart does not halt
                        // the uninstall.
                        ProcessControl.StopAtDriverServer(config.AtDriverExePath, msg => log.Invoke(msg));
                        
                        // Ten waits of 1000 ms, matching ProcessControl.WaitTenSecondsAsync but
                        // without a progress callback.
                        for (int i = 10; i > 0; i--)
                        {
                            log.Invoke($"[PROCESS] Waiting... {i} second(s).");
                            await Task.Delay(1000);
                        }
                        
                        ProcessControl.StartAtDriverServer(config.AtDriverExePath, msg => log.Invoke(msg));
                    }
                }

                // BƯỚC 3: GỠ CẤU HÌNH TRÊN IIS
                if (!string.IsNullOrEmpty(record.IisType))
                {
                    // IisType "SubApp" removes an application, "NewSite" removes a whole site, and
                    // any other non-empty value changes nothing.
                    RemoveWebFromIis(record, log);
                }

                // BƯỚC 4: XÓA THƯ MỤC VẬT LÝ WEB TRÊN SERVER (TỰ DỌN DẸP NẾU CHẠY LOCAL)
                if (!string.IsNullOrEmpty(record.PhysicalPath) && Directory.Exists(record.PhysicalPath))
                {
                    try
                    {
                        log.Invoke("[CLEANUP] Deleting project directory: " + record.PhysicalPath);
                        DeleteDirectoryForce(record.PhysicalPath);
                        log.Invoke("[CLEANUP] Project directory deleted successfully.");
                    }
                    catch (Exception ex)
                    {
                        log.Invoke("[CLEANUP WARNING] Cannot delete project directory: " + ex.Message);
                    }
                }

                // BƯỚC 5: DROP DATABASE MYSQL CỦA DỰ ÁN
                if (!string.IsNullOrEmpty(record.DbName))
                {
                    // Runs only when the record names a database.
                    SqlScriptRunner.DropDatabase(config, record.DbName, msg => log.Invoke(msg));
                }

                // BƯỚC 6: ĐÁNH DẤU TRẠNG THÁI ĐÃ GỠ TRONG LỊCH SỬ
                if (record.Status != "Failed" && record.Status != "Thất bại")
                {
                    // A record whose status is "Failed" or "Thất bại" keeps it; any other status
                    // becomes "Uninstalled". The record is saved in both cases.
                    record.Status = "Uninstalled";
                }
                DeployHistoryManager.UpdateRecord(record);

                log.Invoke("=================== PROJECT UNINSTALLED SUCCESSFULLY: " + record.ProjectName.ToUpper() + " ===================");
                return true;
            }
            catch (Exception ex)
            {
                log.Invoke("[FATAL UNINSTALL ERROR] " + ex.Message);
                // If UpdateRecord throws here, the exception leaves this method instead of
                // producing false.
                record.Status = "Uninstall Error";
                DeployHistoryManager.UpdateRecord(record);
                return false;
            }
        }

        /// <summary>
        /// Kills every running process whose name matches an executable in PhysicalPath\Win, top
        /// level only. Matching is by name alone, so a same-named process started from another
        /// folder is closed too. Each kill waits at most 3 s, and per-process errors are ignored. A
        /// missing Win folder does nothing, and a null PhysicalPath throws inside the try and is
        /// logged as a warning.
        /// </summary>
        private static void StopProjectWinExe(DeployRecord record, LogHandler log)
        {
            try
            {
                string winFolder = Path.Combine(record.PhysicalPath, "Win");
                if (Directory.Exists(winFolder))
                {
                    string[] exeFiles = Directory.GetFiles(winFolder, "*.exe");
                    foreach (string exe in exeFiles)
                    {
                        string processName = Path.GetFileNameWithoutExtension(exe);
                        Process[] procs = Process.GetProcessesByName(processName);
                        if (procs.Length > 0)
                        {
                            log.Invoke($"[PROCESS] Detected {procs.Length} running process(es) '{processName}'. Closing...");
                            foreach (var p in procs)
                            {
                                try
                                {
                                    p.Kill();
                                    p.WaitForExit(3000);
                                    log.Invoke($"[PROCESS] Closed process ID: {p.Id}");
                                }
                                catch { }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Invoke("[PROCESS WARNING] Error stopping project exe: " + ex.Message);
            }
        }

        /// <summary>
        /// For "SubApp", it looks up the site named IisParentSite and the application "/" plus
        /// ProjectName. For "NewSite", it looks up the site named ProjectName. Either lookup
        /// ignores case. If the site or application is not found, nothing is changed or logged, and
        /// only a found target leads to CommitChanges.
        /// </summary>
        private static void RemoveWebFromIis(DeployRecord record, LogHandler log)
        {
            try
            {
                log.Invoke("[IIS] Connecting to IIS to remove Web configuration...");
                using (ServerManager iisManager = new ServerManager())
                {
                    if (record.IisType.Equals("SubApp", StringComparison.OrdinalIgnoreCase))
                    {
                        Site? targetSite = iisManager.Sites.FirstOrDefault(s => s.Name.Equals(record.IisParentSite, StringComparison.OrdinalIgnoreCase));
                        if (targetSite != null)
                        {
                            string appPath = "/" + record.ProjectName.TrimStart('/');
                            Application? targetApp = targetSite.Applications.FirstOrDefault(a => a.Path.Equals(appPath, StringComparison.OrdinalIgnoreCase));
                            if (targetApp != null)
                            {
                                log.Invoke($"[IIS] Removing sub-application '{appPath}' from Website '{record.IisParentSite}'...");
                                targetSite.Applications.Remove(targetApp);
                                iisManager.CommitChanges();
                                log.Invoke("[IIS] Sub-application removed successfully.");
                            }
                        }
                    }
                    else if (record.IisType.Equals("NewSite", StringComparison.OrdinalIgnoreCase))
                    {
                        Site? targetSite = iisManager.Sites.FirstOrDefault(s => s.Name.Equals(record.ProjectName, StringComparison.OrdinalIgnoreCase));
                        if (targetSite != null)
                        {
                            log.Invoke($"[IIS] Removing Website '{record.ProjectName}' from IIS...");
                            iisManager.Sites.Remove(targetSite);
                            iisManager.CommitChanges();
                            log.Invoke("[IIS] Website removed successfully.");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Invoke("[IIS ERROR] Cannot remove Web configuration from IIS: " + ex.Message);
            }
        }

        /// <summary>
        /// Deletes depth-first: subfolders first, then files, then the now-empty folder itself. Any
        /// exception propagates to the step-4 catch in UninstallProjectAsync.
        /// </summary>
        private static void DeleteDirectoryForce(string path)
        {
            foreach (string d in Directory.GetDirectories(path))
            {
                DeleteDirectoryForce(d);
            }
            foreach (string f in Directory.GetFiles(path))
            {
                var fi = new FileInfo(f);
                // Clears attributes such as read-only first, because FileInfo.Delete throws on a
                // read-only file.
                fi.Attributes = FileAttributes.Normal;
                fi.Delete();
            }
            // Non-recursive delete works only because the contents are already gone. It throws if
            // anything new appeared in the meantime.
            Directory.Delete(path, false);
        }
    }
}
