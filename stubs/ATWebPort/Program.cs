// Stand-in for the web port of the SCADA runtime (a host program, not rebuilt here): the WCF service through which the
// web pages (005's iDriverWeb) read and write tags. It answers the SOAP messages of the contract InterfaceWebPort
// (BasicHttpBinding) on http://127.0.0.1:<port>/, over the driver stand-in's tag file: `mono ATWebPort.exe <port>
// [tag file]`, the tag file being Tag_file.XML of the working folder when left out. The messages are answered from
// System.Net.HttpListener, as Mono's WCF service host waits about 90 ms before it answers each call.
using System;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Xml;
using QUADANIX;

namespace ATWebPort
{
    [DataContract]
    public class WebTag
    {
        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public string Status { get; set; }
    }

    /// <summary>The service contract: each operation is the SOAP action http://tempuri.org/InterfaceWebPort/&lt;name&gt;,
    /// its body element &lt;name&gt; of the namespace http://tempuri.org/ holding the parameters.</summary>
    public interface InterfaceWebPort
    {
        /// <summary>The tag "Task.Tag", or null when there is none.</summary>
        WebTag GetTag(string TagName);

        /// <summary>Writes the value into the tag "Task.Tag"; a name that is no tag writes nothing.</summary>
        void WriteTagValue(string TagName, string Value);
    }

    public class WebPort : InterfaceWebPort
    {
        private readonly iDriver driver;

        public WebPort(iDriver driver)
        {
            this.driver = driver;
        }

        public WebTag GetTag(string TagName)
        {
            ITag tag = driver.GetTagByName(TagName);
            return tag == null ? null : new WebTag { Value = tag.Value, Status = tag.Status };
        }

        public void WriteTagValue(string TagName, string Value)
        {
            driver.GetTagByName(TagName)?.ASynWrite(Value);
        }
    }

    static class Program
    {
        const string Soap = "http://schemas.xmlsoap.org/soap/envelope/", Tempuri = "http://tempuri.org/";

        static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: ATWebPort.exe <port> [tag file]");
                return 2;
            }
            var driver = new iDriver();
            if (args.Length > 1) driver.ProjectFile = args[1];
            var webPort = new WebPort(driver);
            var loaded = new ManualResetEvent(false);
            driver.ConstructionCompleted += () => loaded.Set();
            driver.WaitingTime = 0;
            loaded.WaitOne();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Web port stand-in on http://127.0.0.1:" + port + "/");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    try
                    {
                        Answer(webPort, context);
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine(e.Message);
                    }
                });
            }
        }

        /// <summary>Answers one SOAP call: the operation's response element, holding GetTag's result as the data
        /// contract serializer writes it; a message that is no call of an operation of the contract is answered 400.</summary>
        static void Answer(WebPort webPort, HttpListenerContext context)
        {
            using (HttpListenerResponse response = context.Response)
            {
                var request = new XmlDocument { XmlResolver = null };
                XmlElement call = null;
                try
                {
                    request.Load(context.Request.InputStream);
                    call = request.GetElementsByTagName("Body", Soap).OfType<XmlElement>().FirstOrDefault()?.ChildNodes.OfType<XmlElement>().FirstOrDefault();
                }
                catch (XmlException)
                {
                }
                if (call?.NamespaceURI != Tempuri || call.LocalName != "GetTag" && call.LocalName != "WriteTagValue")
                {
                    response.StatusCode = 400;
                    return;
                }
                string Parameter(string name) => call.GetElementsByTagName(name, Tempuri).OfType<XmlElement>().FirstOrDefault()?.InnerText;
                response.ContentType = "text/xml; charset=utf-8";
                using (var writer = XmlWriter.Create(response.OutputStream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                {
                    writer.WriteStartElement("s", "Envelope", Soap);
                    writer.WriteStartElement("s", "Body", Soap);
                    writer.WriteStartElement(call.LocalName + "Response", Tempuri);
                    if (call.LocalName == "GetTag")
                        new DataContractSerializer(typeof(WebTag), "GetTagResult", Tempuri).WriteObject(writer, webPort.GetTag(Parameter("TagName")));
                    else
                        webPort.WriteTagValue(Parameter("TagName"), Parameter("Value"));
                    writer.WriteEndDocument();
                }
            }
        }
    }
}
