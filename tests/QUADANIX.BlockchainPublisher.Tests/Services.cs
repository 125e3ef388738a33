/*
 * Starts a local ganache node and a pinning server as child processes, each on a loopback port
 * that an environment setting can override, and deploys the registry contract to the node. The
 * constructor's order matters: it redirects the config folder first, installs npm packages if
 * needed, starts both servers, waits until both accept TCP connections, and only then runs the
 * deploy script, whose standard output is the contract address. Dispose kills whichever of the two
 * servers is still running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using Nethereum.Signer;
using Xunit;
using static QUADANIX.Tests.TestSupport;

namespace QUADANIX.Tests
{
    /// <summary>
    /// What the publisher's tests run against, all on 127.0.0.1 and started here: a ganache node (stubs/EthereumNode,
    /// its npm packages installed when missing) with the registry contract deployed by its deploy script, and the
    /// pinning-service stand-in (stubs/PinningService). The settings and the credential store go to a fresh folder.
    /// </summary>
    public class Services : IDisposable
    {
        /// <summary>
        /// The pinning server is started with this key and secret on its command line, so requests
        /// that use this pair are the ones it accepts.
        /// </summary>
        public const string PinataKey = "test-key", PinataSecret = "test-secret";
        public readonly string RpcUrl = $"http://127.0.0.1:{Setting("ETHEREUM_TEST_PORT", "18042")}";
        public readonly string PinataUrl = $"http://127.0.0.1:{Setting("PINNING_TEST_PORT", "18043")}";
        /// <summary>
        /// A new key for each instance. Ganache funds it with 1000000000000000000000 wei, which is
        /// 1000 ether.
        /// </summary>
        public readonly string PrivateKey = EthECKey.GenerateKey().GetPrivateKey();
        // A second wallet that no test spends from: 5 ether.
        public readonly string SpareKey = EthECKey.GenerateKey().GetPrivateKey();
        public readonly string ConfigFolder = NewFolder();
        public readonly string ContractAddress;
        readonly Process _node, _pinning;

        public Services()
        {
            // The variable is process-wide, so any code in this process that reads the config home
            // afterwards resolves to ConfigFolder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigFolder);
            string stubs = Path.Combine(Root(), "stubs");
            string nodeFolder = Path.Combine(stubs, "EthereumNode");
            // npm install runs only when node_modules/ganache is absent, and it may take up to
            // 600000 ms, which is ten minutes.
            if (!Directory.Exists(Path.Combine(nodeFolder, "node_modules", "ganache")))
                Run("npm", "install --no-audit --no-fund", nodeFolder, 600000);

            _node = Start("node", $"node_modules/ganache/dist/node/cli.js --server.host 127.0.0.1 --server.port {new Uri(RpcUrl).Port} " +
                $"--wallet.accounts {PrivateKey},1000000000000000000000 --wallet.accounts {SpareKey},5000000000000000000 --logging.quiet", nodeFolder);
            // The data folder is new on each run, so the server starts with no pinned content.
            _pinning = Start("node", $"server.js --port {new Uri(PinataUrl).Port} --key {PinataKey} --secret {PinataSecret} --data \"{NewFolder()}\"",
                Path.Combine(stubs, "PinningService"));
            // Listening never returns false: a refused connection comes out as the exception from
            // Connect.
            Assert.True(WaitUntil(() => Listening(RpcUrl) && Listening(PinataUrl), 60000), "ganache or the pinning stand-in did not start");
            // The script's whole standard output is the address; Trim drops the trailing newline.
            ContractAddress = Run("node", $"deploy.js {RpcUrl}", nodeFolder, 120000).Trim();
            Assert.StartsWith("0x", ContractAddress);
        }

        static string Root()
        {
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // If no ancestor holds QUADANIX.sln, Parent eventually becomes null and the loop
            // throws a NullReferenceException.
            while (!File.Exists(Path.Combine(folder.FullName, "QUADANIX.sln")))
                folder = folder.Parent;
            return folder.FullName;
        }

        static bool Listening(string url)
        {
            var uri = new Uri(url);
            using (var client = new TcpClient())
            {
                client.Connect(uri.Host, uri.Port);
                return true;
            }
        }

        static Process Start(string file, string arguments, string folder)
        {
            var process = Process.Start(new ProcessStartInfo(file, arguments) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true });
            // Standard output is redirected but no handler is attached, so this only drains the
            // pipe; the child then cannot block on a full buffer.
            process.BeginOutputReadLine();
            return process;
        }

        static string Run(string file, string arguments, string folder, int milliseconds)
        {
            var info = new ProcessStartInfo(file, arguments) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var process = Process.Start(info))
            {
                // Standard error is read asynchronously while standard output is read
                // synchronously, so neither pipe can fill up and stall the child. ReadToEnd
                // returns only once the child closes its output, so the time limit applies only
                // after that.
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(milliseconds) && process.ExitCode == 0, $"{file} {arguments} failed: {error.Result}");
                return output;
            }
        }

        public void Dispose()
        {
            foreach (var process in new[] { _node, _pinning })
            {
                // A server that has already exited is not killed again, but both Process objects
                // are disposed.
                if (!process.HasExited) process.Kill();
                process.Dispose();
            }
        }
    }
}
