/*
 * DeployAsync takes a record that is already in the deployment history, because
 * DeployHistoryManager.UpdateRecord only replaces a record with the same Id and otherwise saves
 * nothing. Each step writes what it did onto that record and saves it at once, so a later failure
 * leaves the history describing what RollbackManager has to undo. A step whose folder is missing
 * from the package is skipped. Any exception from any step lands in the single catch, which marks
 * the record and rolls back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using AltaVo.Models;

namespace AltaVo.Services;

/// <summary>
/// Deploys a project package as the guide describes: extracts it into the record's PhysicalPath, runs database\*.sql,
/// merges TagFile\ATFile.xml into the system tag file, copies TagFile\*.txt into InternalMemory beside the driver
/// server, restarts the driver server, starts Win\*.exe when allowed and puts Web\ on IIS. Folder and file names are
/// matched ignoring case. What each step did is recorded, so a failure is rolled back by RollbackManager and recorded
/// as "Failed".
/// </summary>
public static class DeployService
{
    /// <summary>
    /// Called with each line of step output. The steps pass it on to SqlScriptRunner,
    /// XmlTagProcessor, ProcessControl, IisDeployer and RollbackManager.
    /// </summary>
    public delegate void LogHandler(string message);
    /// <summary>
    /// Percent is a fixed mark per step (5, 20, 35, 50, 70, 85, 100), not measured work.
    /// </summary>
    public delegate void ProgressHandler(int percent, string message);

    /// <summary>
    /// Returns true only after every present step succeeds, and false after a rollback. parentSite
    /// is used only when isSubApp is true, and port only when it is false.
    /// </summary>
    public static async Task<bool> DeployAsync(AppConfig config, DeployRecord record, string zipPath, bool isSubApp, string parentSite, int port, LogHandler log, ProgressHandler progress)
    {
        try
        {
            string root = record.PhysicalPath;
            progress(5, "[STEP 1/6] Extracting project package...");
            if (Directory.Exists(root))
            {
                log("[ZIP] Replacing existing project directory: " + root);
                // ExtractToDirectory with two arguments throws if a file it would write already
                // exists, so an earlier extraction is removed first.
                Directory.Delete(root, true);
            }
            ZipFile.ExtractToDirectory(zipPath, root);
            log("[ZIP] Package extracted to: " + root);

            // Only direct subfolders of root are searched, so a package that wraps everything in
            // one extra folder skips every step.
            string? dbFolder = Find(Directory.GetDirectories(root), "database");
            if (dbFolder != null)
            {
                progress(20, "[STEP 2/6] Running database script(s)...");
                // Scripts run in file-name order ignoring case, e.g. "01_schema.sql" before
                // "02_data.sql".
                foreach (string script in Directory.GetFiles(dbFolder, "*.sql").OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
                {
                    // The name is recorded before the script runs, so a rollback drops what a half-run script created.
                    string dbName = SqlScriptRunner.ParseDatabaseName(File.ReadAllText(script));
                    // Only the first database name found is kept; later scripts naming another
                    // database leave DbName unchanged.
                    if (dbName.Length > 0 && record.DbName.Length == 0)
                    {
                        record.DbName = dbName;
                        DeployHistoryManager.UpdateRecord(record);
                    }
                    if (!SqlScriptRunner.RunScript(config, script, msg => log(msg)))
                    {
                        throw new Exception("Database script failed: " + Path.GetFileName(script));
                    }
                }
            }

            string? tagFolder = Find(Directory.GetDirectories(root), "TagFile");
            if (tagFolder != null)
            {
                progress(35, "[STEP 3/6] Merging XML channels into the system tag file...");
                string? atFile = Find(Directory.GetFiles(tagFolder), "ATFile.xml");
                if (atFile != null)
                {
                    // The channel names are read from the package file before the merge and are
                    // stored on the record only once the merge has returned true.
                    List<string> channels = XmlTagProcessor.GetChannelNamesFromXml(atFile);
                    if (!XmlTagProcessor.MergeChannels(atFile, config.TagFilePath, msg => log(msg)))
                    {
                        throw new Exception("Cannot merge " + Path.GetFileName(atFile) + " into " + config.TagFilePath);
                    }
                    record.ChannelsAdded = channels;
                    DeployHistoryManager.UpdateRecord(record);
                }

                string[] memoryFiles = Directory.GetFiles(tagFolder, "*.txt");
                if (memoryFiles.Length > 0)
                {
                    // If AtDriverExePath has no directory part, this becomes the relative path
                    // "InternalMemory" under the current directory.
                    string memoryFolder = Path.Combine(Path.GetDirectoryName(config.AtDriverExePath) ?? string.Empty, "InternalMemory");
                    Directory.CreateDirectory(memoryFolder);
                    foreach (string file in memoryFiles)
                    {
                        // Overwrites a same-named file already in InternalMemory.
                        File.Copy(file, Path.Combine(memoryFolder, Path.GetFileName(file)), true);
                        log("[FILE] Copied " + Path.GetFileName(file) + " to " + memoryFolder);
                    }
                }

                // The driver server is restarted whenever a TagFile folder exists, even when it
                // holds no ATFile.xml and no .txt files.
                progress(50, "[STEP 4/6] Restarting ATDriver Server...");
                ProcessControl.StopAtDriverServer(config.AtDriverExePath, msg => log(msg));
                // The stop result is not checked; only a failed start aborts the deploy.
                await ProcessControl.WaitTenSecondsAsync(null, msg => log(msg));
                if (!ProcessControl.StartAtDriverServer(config.AtDriverExePath, msg => log(msg)))
                {
                    throw new Exception("Cannot start ATDriver Server.");
                }
            }

            string? winFolder = Find(Directory.GetDirectories(root), "Win");
            if (winFolder != null)
            {
                progress(70, "[STEP 5/6] Starting the Win application...");
                if (config.AllowAutoRunWinExe)
                {
                    ProcessControl.RunWinExeAsAdmin(winFolder, msg => log(msg));
                }
                else
                {
                    log("[PROCESS] Automatic start of Win applications is not allowed in the configuration; skipped.");
                }
            }

            string? webFolder = Find(Directory.GetDirectories(root), "Web");
            if (webFolder != null)
            {
                progress(85, "[STEP 6/6] Deploying Web application to IIS...");
                // Enabling IIS is tried only when IIS is not detected.
                if (!IisDeployer.IsIisInstalled() && !IisDeployer.EnableIisAndAspNet45(msg => log(msg)))
                {
                    throw new Exception("IIS is not installed and cannot be enabled.");
                }
                // ".NET v4.5" is passed to both kinds of deployment. A sub-application is added
                // under parentSite, while a new site listens on port.
                bool deployed = isSubApp
                    ? IisDeployer.DeployAsApplication(parentSite, record.ProjectName, webFolder, ".NET v4.5", msg => log(msg))
                    : IisDeployer.DeployAsNewWebSite(record.ProjectName, port, webFolder, ".NET v4.5", msg => log(msg));
                if (!deployed)
                {
                    throw new Exception("IIS deployment failed.");
                }
            }
            else
            {
                // Nothing went to IIS: no access link, nothing for an uninstall to remove there.
                record.IisType = string.Empty;
            }

            // "Success" is written only here, after every present step has finished.
            record.Status = "Success";
            DeployHistoryManager.UpdateRecord(record);
            progress(100, "[DONE] Project '" + record.ProjectName + "' deployed successfully.");
            return true;
        }
        catch (Exception ex)
        {
            log("[DEPLOY ERROR] " + ex.Message);
            log("[ROLLBACK] Rolling back the deployment...");
            // "Failed" is saved before the rollback starts, so the history shows it even if the
            // rollback does not complete.
            record.Status = "Failed";
            DeployHistoryManager.UpdateRecord(record);
            await RollbackManager.UninstallProjectAsync(config, record, msg => log(msg));
            return false;
        }
    }

    private static string? Find(IEnumerable<string> paths, string name)
    {
        // Compares only the last path segment, ignoring case, and returns the first match.
        return paths.FirstOrDefault(p => Path.GetFileName(p).Equals(name, StringComparison.OrdinalIgnoreCase));
    }
}
