namespace QUADANIX.iWebTools
{
    /// <summary>
    /// The tag access that a page hands to its controls: 005's iDriverWeb implements it over the SCADA runtime's web port.
    /// </summary>
    public interface IDriverWeb
    {
        string GetTagValue(string TagName);
        string GetTagStatus(string TagName);
        void WriteTag(string TagName, string Value);
    }

    /// <summary>
    /// A control that shows or writes one tag: the page sets its Driver (005's SetDriver), and iUpdatePanel calls
    /// Do_Update on every refresh.
    /// </summary>
    public interface IWebTool
    {
        IDriverWeb Driver { get; set; }
        string WebTagName { get; set; }
        void Do_Update();
    }
}
