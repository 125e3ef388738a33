/*
 * Tests the iWebAPI component over real HTTP. Each test writes a tag file, joins a new iDriver on
 * that file to an iWebAPI at a host and port, and waits for the driver's ConstructionCompleted. It
 * then sends requests through the one shared HttpClient and checks the JSON answers and, after a
 * PUT, the tag file itself. The expected values follow from the driver's rules: names are
 * Task.Tag, a missing Status reads as Good, and time stamps are HH:mm:ss.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using QUADANIX.WebAPI;
using QUADANIX.WebAPI.Repository;
using Xunit;
using static QUADANIX.Tests.TestSupport;

namespace QUADANIX.Tests
{
    // One class, so the tests run one after another: the repository behind the API is one per process.
    // Each test hosts its own iWebAPI on a port of part 017 (18171..18179; the example takes 18170).
    public class WebApiTests
    {
        /// <summary>
        /// One client serves every test; the ten-second timeout keeps a request to an unserved port
        /// from stalling the run.
        /// </summary>
        static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        // A tag file with one task ("Temp", "Flow" with status Bad) and one internal task, as the runtime's driver has them.
        static string TagFile(string task)
        {
            // The edits below depend on the written text: only Flow carries exactly Value="7"
            // (Temp's is 21.5), and the file ends with </Root>, so the internal task becomes the
            // last child.
            string path = WriteTagFile(NewFolder(), task, "Temp=21.5", "Flow=7");
            File.WriteAllText(path, File.ReadAllText(path).Replace("Value=\"7\"", "Value=\"7\" Status=\"Bad\"").Replace("</Root>",
                $"<InternalTask><TaskName Value=\"{task}Internal\"/><Description Value=\"\"/><Tag InternalTagName=\"Setpoint\" Value=\"30\"/></InternalTask></Root>"));
            return path;
        }

        // The component joined to a driver as the designer joins them; returns once the driver's construction completed.
        // The driver is let go (WaitingTime) only when the component and this test are listening.
        static iWebAPI Host(string tagFile, string host, uint port)
        {
            // On a thread without a WinForms context the driver waits on its start timer, so
            // ProjectFile and the handler below are in place before it reads the file.
            var driver = new iDriver { ProjectFile = tagFile };
            var webApi = new iWebAPI { Driver = driver, Host = host, Port = port };
            var completed = new ManualResetEventSlim();
            driver.ConstructionCompleted += completed.Set;
            // Setting WaitingTime reschedules that timer to fire 200 ms from now instead of the
            // default 3000 ms.
            driver.WaitingTime = 200;
            // False here means ConstructionCompleted never fired within ten seconds.
            Assert.True(completed.Wait(10000));
            return webApi;
        }

        static HttpResponseMessage Send(HttpMethod method, string url, string json = null)
        {
            var request = new HttpRequestMessage(method, url);
            if (json != null)
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            // Result blocks the test thread until the answer or the client's timeout.
            return Client.SendAsync(request).Result;
        }

        static string Body(HttpResponseMessage response) => response.Content.ReadAsStringAsync().Result;

        [Fact]
        public void GetListsEveryTagOfEveryTaskAndInternalTask()
        {
            Host(TagFile("Plant"), "127.0.0.1", 18171);
            var response = Send(HttpMethod.Get, "http://127.0.0.1:18171/api/quadanix");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var tags = JArray.Parse(Body(response));
            // The expected order is the file's: task tags in document order, then the appended
            // internal task; Temp has no Status attribute and so shows Good.
            Assert.Equal(new[] { "Plant.Temp|21.5|Good", "Plant.Flow|7|Bad", "PlantInternal.Setpoint|30|Good" },
                tags.Select(t => $"{t["Name"]}|{t["Value"]}|{t["Status"]}"));
            Assert.All(tags, t => Assert.Matches(@"^\d\d:\d\d:\d\d$", (string)t["TimeStamp"]));
        }

        [Fact]
        public void GetByNameGivesOneTagOrNotFound()
        {
            Host(TagFile("Line"), "127.0.0.1", 18172);
            var response = Send(HttpMethod.Get, "http://127.0.0.1:18172/api/quadanix?name=LineInternal.Setpoint");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var tag = JObject.Parse(Body(response));
            Assert.Equal("LineInternal.Setpoint|30|Good", $"{tag["Name"]}|{tag["Value"]}|{tag["Status"]}");
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "http://127.0.0.1:18172/api/quadanix?name=Line.Missing").StatusCode);
            // A name without a dot has no task part; the driver's GetTagByName returns null for
            // it.
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "http://127.0.0.1:18172/api/quadanix?name=Temp").StatusCode);
        }

        [Fact]
        public void PutWritesTheTagsThroughTheDriverAndStopsAtAnUnknownName()
        {
            string tagFile = TagFile("Boiler");
            Host(tagFile, "127.0.0.1", 18173);
            const string url = "http://127.0.0.1:18173/api/quadanix";
            var response = Send(HttpMethod.Put, url,
                "[{\"Name\":\"Boiler.Temp\",\"ValueToWrite\":\"80.5\"},{\"Name\":\"BoilerInternal.Setpoint\",\"ValueToWrite\":\"35\"}]");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // The file is read right after the PUT returns, so the driver's Save must already have
            // replaced it.
            string text = File.ReadAllText(tagFile);
            Assert.Contains("TagName=\"Temp\" Value=\"80.5\"", text);
            Assert.Contains("InternalTagName=\"Setpoint\" Value=\"35\"", text);
            Assert.Equal("80.5", (string)JObject.Parse(Body(Send(HttpMethod.Get, url + "?name=Boiler.Temp")))["Value"]);

            // The writes before the unknown name are made; those after it are not.
            response = Send(HttpMethod.Put, url,
                "[{\"Name\":\"Boiler.Flow\",\"ValueToWrite\":\"9\"},{\"Name\":\"Boiler.Missing\",\"ValueToWrite\":\"1\"},{\"Name\":\"Boiler.Temp\",\"ValueToWrite\":\"1\"}]");
            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
            text = File.ReadAllText(tagFile);
            Assert.Contains("TagName=\"Flow\" Value=\"9\"", text);
            // Temp still holds 80.5 because the third item, after the unknown name, was never
            // written.
            Assert.Contains("TagName=\"Temp\" Value=\"80.5\"", text);
        }

        // The component serves only at "localhost" or a dotted IPv4 address, and not at port 0.
        [Theory]
        [InlineData("localhost", 18174u, true)]
        [InlineData("127.0.0.1.1", 18175u, false)]
        [InlineData("127.0.0.256", 18175u, false)]
        [InlineData("", 18175u, false)]
        [InlineData("127.0.0.1", 0u, false)]
        public void ServesOnlyAtAValidAddress(string host, uint port, bool serves)
        {
            // A fresh task name per case means a tag found in the process-wide DataRepository can
            // only come from this case's component.
            string task = "Check" + Guid.NewGuid().ToString("N");
            Host(TagFile(task), host, port);
            Assert.Equal(serves, DataRepository.Instance.GetTag(task + ".Temp") != null);
            if (serves)
            {
                var response = Send(HttpMethod.Get, $"http://{host}:{port}/api/quadanix?name={task}.Temp");
                Assert.Equal("21.5", (string)JObject.Parse(Body(response))["Value"]);
            }
            else if (port != 0)
            {
                // A refused address must leave the port unserved, so connecting is expected to
                // fail; port 0 is skipped since nothing can connect to it.
                using (var client = new TcpClient())
                    Assert.Throws<SocketException>(() => client.Connect("127.0.0.1", (int)port));
            }
        }
    }
}
