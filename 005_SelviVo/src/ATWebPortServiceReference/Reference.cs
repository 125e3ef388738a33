// The WCF client of the SCADA runtime's web port, the service reference "ATWebPortServiceReference" of the site (its
// generated files were lost; this is the same client written by hand). The endpoint is the one <client> endpoint of
// web.config whose contract is "ATWebPortServiceReference.InterfaceWebPort".
namespace SelviVo.ATWebPortServiceReference
{
    using System.Runtime.Serialization;

    /// <summary>A tag as the web port gives it: its value and its status ("Good" when it is read).</summary>
    [DataContract(Name = "WebTag", Namespace = "http://schemas.datacontract.org/2004/07/ATWebPort")]
    public partial class WebTag : IExtensibleDataObject
    {
        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public string Status { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    [System.ServiceModel.ServiceContract(ConfigurationName = "ATWebPortServiceReference.InterfaceWebPort")]
    public interface InterfaceWebPort
    {
        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/InterfaceWebPort/GetTag", ReplyAction = "http://tempuri.org/InterfaceWebPort/GetTagResponse")]
        WebTag GetTag(string TagName);

        [System.ServiceModel.OperationContract(Action = "http://tempuri.org/InterfaceWebPort/WriteTagValue", ReplyAction = "http://tempuri.org/InterfaceWebPort/WriteTagValueResponse")]
        void WriteTagValue(string TagName, string Value);
    }

    public interface InterfaceWebPortChannel : InterfaceWebPort, System.ServiceModel.IClientChannel
    {
    }

    public partial class InterfaceWebPortClient : System.ServiceModel.ClientBase<InterfaceWebPort>, InterfaceWebPort
    {
        public InterfaceWebPortClient()
        {
        }

        public WebTag GetTag(string TagName)
        {
            return Channel.GetTag(TagName);
        }

        public void WriteTagValue(string TagName, string Value)
        {
            Channel.WriteTagValue(TagName, Value);
        }
    }
}
