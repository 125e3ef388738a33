/*
 * Stops and starts the ATDriver Server executable and launches an executable from a Win folder
 * with administrator rights. StopAtDriverServer finds processes by the file name without extension
 * and, when it can read their path, kills only those launched from driverExePath.
 * WaitTenSecondsAsync counts ten one-second steps, and its log text places it between a stop and
 * StartAtDriverServer. All methods are static, share no state, and report through LogHandler
 * instead of throwing.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace AltaVo.Services
{
    public class ProcessControl
    {
        /// <summary>
        /// Callback for status and error lines. Every method here writes through it.
        /// </summary>
        public delegate void LogHandler(string message);

        /// <summary>
        /// Receives the seconds still to wait: 10 down to 1, then a final 0.
        /// </summary>
        public delegate void ProgressHandler(int secondsRemaining);

        /// <summary>
        /// Dừng ATDriver Server
        /// </summary>
        public static bool StopAtDriverServer(string driverExePath, LogHandler log)
        {
            // "C:\Drv\ATDriver.exe" searches for processes named "ATDriver". It returns true when
            // none run or after trying each match, even if some kills failed, because those
            // failures are only logged. It returns false only for an empty path or an exception
            // outside the loop.
            try
            {
                if (string.IsNullOrWhiteSpace(driverExePath))
                {
                    log.Invoke("[ERROR] ATDriver Server path is empty.");
                    return false;
                }

                string processName = Path.GetFileNameWithoutExtension(driverExePath);
                log.Invoke("[PROCESS] Searching for process: " + processName);

                Process[] processes = Process.GetProcessesByName(processName);
                if (processes.Length == 0)
                {
                    log.Invoke("[PROCESS] ATDriver Server is currently NOT running.");
                    return true;
                }

                log.Invoke($"[PROCESS] Found {processes.Length} running process(es). Stopping...");
                foreach (var proc in processes)
                {
                    try
                    {
                        try
                        {
                            // Kiểm tra xem path của process có khớp không
                            string? runningPath = proc.MainModule?.FileName;
                            // A process is skipped only when its path can be read and differs from
                            // driverExePath, ignoring case. When MainModule throws, for example on
                            // access denied, the empty catch lets the kill go ahead on the name
                            // match alone.
                            if (!string.IsNullOrEmpty(runningPath) && !runningPath.Equals(driverExePath, StringComparison.OrdinalIgnoreCase))
                            {
                                continue;
                            }
                        }
                        catch
                        {
                        }
                        proc.Kill();
                        // Waits at most 5000 ms for exit. The result is not checked, so the next
                        // process is handled even if this one is still closing.
                        proc.WaitForExit(5000);
                        log.Invoke($"[PROCESS] Stopped process ID: {proc.Id}");
                    }
                    catch (Exception ex)
                    {
                        log.Invoke($"[ERROR] Cannot stop process ID {proc.Id}: {ex.Message}");
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                log.Invoke("[PROCESS ERROR] " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Đếm ngược thời gian chờ ổn định hệ thống trước khi chạy ATDriver Server
        /// </summary>
        public static async Task WaitTenSecondsAsync(ProgressHandler? progress, LogHandler log)
        {
            // Reports 10 through 1, pausing 1000 ms after each, then reports 0, about ten seconds
            // in all. It takes no cancellation token, so it always runs to the end.
            log.Invoke("[PROCESS] Starting 10-second countdown for system stabilization before restarting ATDriver Server...");
            for (int i = 10; i > 0; i--)
            {
                progress?.Invoke(i);
                log.Invoke($"[PROCESS] Waiting... {i} second(s).");
                await Task.Delay(1000);
            }
            progress?.Invoke(0);
            log.Invoke("[PROCESS] Countdown finished.");
        }

        /// <summary>
        /// Khởi động lại ATDriver Server
        /// </summary>
        public static bool StartAtDriverServer(string driverExePath, LogHandler log)
        {
            // Requires the file to exist. It starts through the shell with the working directory
            // set to the executable's folder, so relative paths used by the server resolve there.
            // It returns true as soon as the launch call succeeds and does not check that the
            // server keeps running.
            try
            {
                if (!File.Exists(driverExePath))
                {
                    log.Invoke("[ERROR] ATDriver Server executable not found at: " + driverExePath);
                    return false;
                }

                log.Invoke("[PROCESS] Starting ATDriver Server: " + driverExePath);
                ProcessStartInfo psi = new ProcessStartInfo
                {
                    FileName = driverExePath,
                    WorkingDirectory = Path.GetDirectoryName(driverExePath),
                    UseShellExecute = true
                };

                Process.Start(psi);
                log.Invoke("[PROCESS] ATDriver Server started successfully.");
                return true;
            }
            catch (Exception ex)
            {
                log.Invoke("[DRIVER START ERROR] " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Tìm file .exe đầu tiên trong thư mục Win để chạy dưới quyền Admin (runas)
        /// </summary>
        public static bool RunWinExeAsAdmin(string winFolderPath, LogHandler log)
        {
            // Takes the first top-level .exe that Directory.GetFiles returns. That order is not
            // guaranteed, so with several executables the choice depends on the file system. It
            // returns false when the folder or an executable is missing.
            try
            {
                if (!Directory.Exists(winFolderPath))
                {
                    log.Invoke("[ERROR] Win directory does not exist: " + winFolderPath);
                    return false;
                }

                string[] exeFiles = Directory.GetFiles(winFolderPath, "*.exe", SearchOption.TopDirectoryOnly);
                if (exeFiles.Length == 0)
                {
                    log.Invoke("[ERROR] No .exe file found in Win directory at: " + winFolderPath);
                    return false;
                }

                string exePath = exeFiles[0];
                log.Invoke("[PROCESS] Found executable: " + Path.GetFileName(exePath) + ". Requesting to run as Administrator...");

                ProcessStartInfo psi = new ProcessStartInfo
                {
                    FileName = exePath,
                    WorkingDirectory = winFolderPath,
                    UseShellExecute = true,
                    Verb = "runas" // Yêu cầu UAC để mở với quyền Admin
                };

                // With UseShellExecute and the "runas" verb, Windows shows the UAC prompt.
                // Refusing it makes Process.Start throw Win32Exception, which the first catch
                // turns into a false result.
                Process.Start(psi);
                log.Invoke("[PROCESS] Activated process " + Path.GetFileName(exePath) + " as Admin.");
                return true;
            }
            catch (Win32Exception)
            {
                // Thông báo khi người dùng chọn "No" cho UAC
                log.Invoke("[WARNING] User denied Administrator privileges (UAC) for the Win application.");
                return false;
            }
            catch (Exception ex)
            {
                log.Invoke("[EXE START ERROR] " + ex.Message);
                return false;
            }
        }
    }
}
