/*
 * These tests check the Cloud Agent and the services around it against a live MySQL server and the
 * working folder that Setup prepares. The covered areas are remote deployments through
 * RemoteDeployClient, the agent's token check, the SQL script splitter and database-name parser,
 * and merging channels into the tag file. Each test gets a fresh agent: the constructor starts it
 * with the master token, and Dispose stops it before Setup's cleanup. The assembly turns off
 * parallel runs, so only one agent holds the port at a time.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using AltaVo.Services;
using Xunit;

namespace AltaVo.Tests
{
    /// <summary>The Cloud Agent with the remote client, and the rules the deployment rests on.</summary>
    public class ServiceTests : Setup
    {
        private readonly CloudAgentServer _agent = new CloudAgentServer();
        private readonly List<string> _agentLog = new List<string>();
        /// <summary>
        /// The port has to match AgentPort, which the agent is started on below.
        /// </summary>
        private const string Url = "http://127.0.0.1:18031";

        public ServiceTests()
        {
            // The lock lets the agent call the logging callback from more than one thread without
            // corrupting the list.
            _agent.Start(AgentPort, MasterToken, m => { lock (_agentLog) _agentLog.Add(m); });
        }

        public override void Dispose()
        {
            // The agent stops before Setup's cleanup, which frees port 18031 for the next test's
            // agent to bind again.
            _agent.Stop();
            base.Dispose();
        }

        /// <summary>
        /// The same call passes "Bob" both times. With the master token the record keeps the given
        /// name. With Alice's token the record names the token's owner, "Alice", instead.
        /// </summary>
        [Theory]
        [InlineData(MasterToken, "Bob")]
        [InlineData(UserToken, "Alice")]
        public void ARemoteDeploymentRunsOnTheAgentAndRecordsWhoDeployed(string token, string deployer)
        {
            Databases.Add("t003_remote");
            string zip = Zip("t003_remote",
                ("database/setup.sql", "CREATE DATABASE IF NOT EXISTS t003_remote; USE t003_remote; CREATE TABLE t (id INT);"),
                ("Web/index.html", "<html/>"));
            var log = new List<string>();
            var progress = new List<int>();
            // false and "" ask for a new site rather than a sub-application, on port 18036. The
            // record below shows this as NewSite with port 18036.
            Assert.True(RemoteDeployClient.DeployRemotelyAsync(Url, token, zip, "t003_remote", false, "", 18036, "Bob",
                log.Add, (p, m) => progress.Add(p), CancellationToken.None).Result);

            Assert.Contains("[AGENT] Project 't003_remote' deployed successfully.", log);
            // Only these four progress steps are expected, in this order.
            Assert.Equal(new[] { 5, 20, 85, 100 }, progress);
            var record = Record("t003_remote");
            Assert.Equal(new[] { "Success", deployer, "NewSite", "18036", "t003_remote" }, new[] { record.Status, record.Deployer, record.IisType, record.IisAliasOrPort, record.DbName });
            Assert.True(DatabaseExists("t003_remote"));
            Assert.Contains("bindingInformation=\"*:18036:\"", ApplicationHost);
        }

        /// <summary>
        /// The "Bearer" scheme is matched without regard to case. A scheme with an empty token is
        /// refused, and so is a bare token with no scheme.
        /// </summary>
        [Theory]
        [InlineData("Bearer " + MasterToken, true)]
        [InlineData("Bearer " + UserToken, true)]
        [InlineData("bearer " + UserToken, true)]
        [InlineData("Bearer t003-wrong-token", false)]
        [InlineData("Bearer ", false)]
        [InlineData(MasterToken, false)]
        public void TheAgentAnswersOnlyTheMasterTokenOrAUsersToken(string authorization, bool answered)
        {
            using (var client = new System.Net.Http.HttpClient())
            {
                client.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", authorization);
                var ping = client.GetAsync(Url + "/api/ping").Result;
                var sites = client.GetAsync(Url + "/api/sites").Result;
                Assert.Equal(answered ? 200 : 401, (int)ping.StatusCode);
                // /api/sites answers with a JSON list of site names, or with the plain refusal
                // text when the token is not accepted.
                Assert.Equal(answered ? "[\"Default Web Site\"]" : "Invalid access token.", sites.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void ARemoteDeploymentWithAWrongTokenIsRefused()
        {
            var log = new List<string>();
            // Package also adds t003_refused to Databases, so cleanup would drop the database if
            // the refused deployment had created it anyway.
            Assert.False(RemoteDeployClient.DeployRemotelyAsync(Url, "t003-wrong-token", Package("t003_refused"), "t003_refused", true,
                "Default Web Site", 0, "Bob", log.Add, (p, m) => { }, CancellationToken.None).Result);
            Assert.Contains(log, l => l.Contains("Unauthorized"));
            // A refused deployment leaves nothing behind: no history record and no database.
            Assert.Empty(DeployHistoryManager.LoadHistory());
            Assert.False(DatabaseExists("t003_refused"));
        }

        [Fact]
        public void TheScriptIsSplitAtSemicolonsOutsideStringsAndCommentsAndAFailingStatementIsSkipped()
        {
            Databases.Add("t003_split");
            string script = Path.Combine(Folder, "split.sql");
            // There are six statements. Semicolons inside comments, quoted strings, escaped quotes
            // and backtick names must not split them. The last statement has no closing semicolon
            // and must still run.
            File.WriteAllText(script,
                "CREATE DATABASE t003_split; -- a comment; with a semicolon\n" +
                "USE `t003_split`;\n" +
                "/* a block; comment */ CREATE TABLE `odd;name` (id INT, txt VARCHAR(50));\n" +
                "INSERT INTO `odd;name` VALUES (1, 'a;b'), (2, \"c;d\"), (3, 'it\\'s; fine'), (4, 'x -- y'), (5, '#z');\n" +
                "# a hash comment;\n" +
                "INSERT INTO missing_table VALUES (1);\n" +
                "INSERT INTO `odd;name` VALUES (6, 'no semicolon at the end')");
            var log = new List<string>();
            Assert.True(SqlScriptRunner.RunScript(Config, script, log.Add));
            // Only the insert into missing_table fails. It is skipped rather than ending the run,
            // so RunScript still returns true with 5 of 6 executed.
            Assert.Contains("[DB] Successfully executed 5/6 statement(s) directly from SQL script.", log);
            // Every value reads back unchanged, which shows the "--" and "#" inside strings were
            // not taken as comments.
            Assert.Equal("a;b|c;d|it's; fine|x -- y|#z|no semicolon at the end",
                Sql("SELECT GROUP_CONCAT(txt ORDER BY id SEPARATOR '|') FROM t003_split.`odd;name`"));
        }

        /// <summary>
        /// In the first row, CREATE DATABASE wins over a later USE naming another database.
        /// Keywords match in any case, backticks are dropped, hyphens stay in the name, and a
        /// script with neither statement gives "".
        /// </summary>
        [Theory]
        [InlineData("CREATE DATABASE IF NOT EXISTS `t003_a`;\nUSE `t003_b`;", "t003_a")]
        [InlineData("create database t003-c;", "t003-c")]
        [InlineData("USE t003_d;\nCREATE TABLE x (id INT);", "t003_d")]
        [InlineData("SELECT 1;", "")]
        [InlineData("INSERT INTO warehouse VALUES (1);", "")]
        public void TheDatabaseNameComesFromCreateDatabaseElseFromUse(string script, string name)
        {
            Assert.Equal(name, SqlScriptRunner.ParseDatabaseName(script));
        }

        [Fact]
        public void ChannelsAreMergedIntoTheTagFileAndOnlyTheNamedOnesRemoved()
        {
            string target = Path.Combine(Folder, "new", "system.xml");
            string source = Path.Combine(Folder, "ATFile.xml");
            File.WriteAllText(source, "<Root><Channel><ChannelName Value=\"A\"/><Device Value=\"1\"/></Channel><Channel><ChannelName Value=\"B\"/></Channel><Other/></Root>");
            // The folder "new" does not exist yet, so the merge must create both the folder and
            // the target file.
            Assert.True(XmlTagProcessor.MergeChannels(source, target, m => { }));
            Assert.True(XmlTagProcessor.MergeChannels(source, TagFile, m => { }));
            Assert.Equal(new[] { "A", "B" }, XmlTagProcessor.GetChannelNamesFromXml(target));
            // Merged channels are appended after the ones already in the file, in source order;
            // the <Other/> element brings no channel.
            Assert.Equal(new[] { "Existing", "A", "B" }, XmlTagProcessor.GetChannelNamesFromXml(TagFile));

            // "Missing" names no channel and is ignored; the call still returns true.
            Assert.True(XmlTagProcessor.RemoveChannelsFromXml(TagFile, new List<string> { "A", "Existing", "Missing" }, m => { }));
            Assert.Equal(new[] { "B" }, XmlTagProcessor.GetChannelNamesFromXml(TagFile));
            // A missing source file gives false.
            Assert.False(XmlTagProcessor.MergeChannels(Path.Combine(Folder, "absent.xml"), TagFile, m => { }));
            File.WriteAllText(target, "<Root><Channel>");
            // A target that is not well-formed XML also gives false, and the check below shows the
            // file is left untouched.
            Assert.False(XmlTagProcessor.MergeChannels(source, target, m => { }));
            Assert.Equal("<Root><Channel>", File.ReadAllText(target));
        }
    }
}
