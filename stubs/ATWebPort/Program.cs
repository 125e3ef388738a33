// Stand-in for the web port of the SCADA runtime (a host program, not rebuilt here): the WCF service through which the
// web pages (005's iDriverWeb) read and write tags. It serves the contract InterfaceWebPort over SOAP (BasicHttpBinding)
// on http://127.0.0.1:<port>/, over the driver stand-in's tag file: `mono ATWebPort.exe <port> [tag file]`, the tag file
// being Tag_file.XML of the working folder when left out.
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading;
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

    [ServiceContract]
    public interface InterfaceWebPort
    {
        /// <summary>The tag "Task.Tag", or null when there is none.</summary>
        [OperationContract]
        WebTag GetTag(string TagName);

        /// <summary>Writes the value into the tag "Task.Tag"; a name that is no tag writes nothing.</summary>
        [OperationContract]
        void WriteTagValue(string TagName, string Value);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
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
        static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: ATWebPort.exe <port> [tag file]");
                return 2;
            }
            var driver = new iDriver();
            if (args.Length > 1) driver.ProjectFile = args[1];
            var host = new ServiceHost(new WebPort(driver), new Uri("http://127.0.0.1:" + port + "/"));
            host.AddServiceEndpoint(typeof(InterfaceWebPort), new BasicHttpBinding(), "");
            driver.ConstructionCompleted += () =>
            {
                host.Open();
                Console.WriteLine("Web port stand-in on http://127.0.0.1:" + port + "/");
            };
            driver.WaitingTime = 0;
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
