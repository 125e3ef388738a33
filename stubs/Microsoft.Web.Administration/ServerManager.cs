// Stand-in for IIS's configuration API (Microsoft.Web.Administration; IIS itself is a host program, not rebuilt here).
// It keeps what IIS keeps, sites with their bindings and applications, and the application pools, in the file that IIS
// uses, inetsrv\config\applicationHost.config under the system folder (on Mono the system folder is "", so the file is
// inetsrv/config/applicationHost.config in the working folder). Without the inetsrv folder IIS is not installed and
// ServerManager throws. A new file holds what a fresh IIS holds: "Default Web Site" on port 80 and "DefaultAppPool".
// Edits stay in memory until CommitChanges saves the file. Only the members that its callers use are here; nothing is
// served.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    /// <summary>
    /// Every collection and element wraps a node of the one XDocument loaded in the constructor, so
    /// reads and edits through any wrapper act on that document directly, and CommitChanges writes
    /// it whole.
    /// </summary>
    public enum ManagedPipelineMode
    {
        Integrated = 0,
        Classic = 1
    }

    public sealed class ServerManager : IDisposable
    {
        private readonly string _path;
        private readonly XDocument _document;

        public ServerManager()
        {
            string inetsrv = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "inetsrv");
            if (!Directory.Exists(inetsrv))
            {
                throw new InvalidOperationException("IIS is not installed: " + inetsrv + " does not exist.");
            }
            _path = Path.Combine(inetsrv, "config", "applicationHost.config");
            _document = File.Exists(_path) ? XDocument.Load(_path) : NewConfiguration();
            XElement host = _document.Root!.Element("system.applicationHost")!;
            Sites = new SiteCollection(host.Element("sites")!);
            ApplicationPools = new ApplicationPoolCollection(host.Element("applicationPools")!);
        }

        public SiteCollection Sites { get; }

        public ApplicationPoolCollection ApplicationPools { get; }

        public void CommitChanges()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_path)!);
            _document.Save(_path);
        }

        public void Dispose()
        {
        }

        private static XDocument NewConfiguration()
        {
            var sites = new XElement("sites");
            var pools = new XElement("applicationPools");
            new ApplicationPoolCollection(pools).Add("DefaultAppPool").ManagedRuntimeVersion = "v4.0";
            new SiteCollection(sites).Add("Default Web Site", "http", "*:80:", @"%SystemDrive%\inetpub\wwwroot");
            return new XDocument(new XElement("configuration", new XElement("system.applicationHost", pools, sites)));
        }
    }

    /// <summary>The children of one configuration element, each wrapped in its own type.</summary>
    public abstract class ElementCollection<T> : IEnumerable<T>
    {
        internal ElementCollection(XElement parent, string childName, Func<XElement, T> wrap)
        {
            Parent = parent;
            ChildName = childName;
            Wrap = wrap;
        }

        internal XElement Parent { get; }

        internal string ChildName { get; }

        internal Func<XElement, T> Wrap { get; }

        internal T AddElement(XElement element)
        {
            Parent.Add(element);
            return Wrap(element);
        }

        public IEnumerator<T> GetEnumerator() => Parent.Elements(ChildName).Select(Wrap).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>One element of the configuration file.</summary>
    public abstract class ConfigurationElement
    {
        internal ConfigurationElement(XElement element)
        {
            Element = element;
        }

        internal XElement Element { get; }

        /// <summary>
        /// A missing attribute reads as "" here, where IIS gives the default from its schema or
        /// from the applicationDefaults section.
        /// </summary>
        internal string Get(string name) => (string?)Element.Attribute(name) ?? string.Empty;

        internal void Set(string name, string value) => Element.SetAttributeValue(name, value);
    }

    public sealed class SiteCollection : ElementCollection<Site>
    {
        internal SiteCollection(XElement sites) : base(sites, "site", e => new Site(e))
        {
        }

        public Site Add(string name, string bindingProtocol, string bindingInformation, string physicalPath)
        {
            int id = Parent.Elements(ChildName).Select(e => (int?)e.Attribute("id") ?? 0).DefaultIfEmpty(0).Max() + 1;
            // A name already in use gets a second site here, where IIS throws on a duplicate site
            // name.
            Site site = AddElement(new XElement("site", new XAttribute("name", name), new XAttribute("id", id),
                new XElement("bindings"), new XElement("applications")));
            site.Bindings.AddElement(new XElement("binding", new XAttribute("protocol", bindingProtocol), new XAttribute("bindingInformation", bindingInformation)));
            site.Applications.Add("/", physicalPath);
            return site;
        }

        public void Remove(Site element) => element.Element.Remove();
    }

    public sealed class Site : ConfigurationElement
    {
        internal Site(XElement element) : base(element)
        {
        }

        public string Name => Get("name");

        public BindingCollection Bindings => new BindingCollection(Element.Element("bindings")!);

        public ApplicationCollection Applications => new ApplicationCollection(Element.Element("applications")!);
    }

    public sealed class BindingCollection : ElementCollection<Binding>
    {
        internal BindingCollection(XElement bindings) : base(bindings, "binding", e => new Binding(e))
        {
        }
    }

    public sealed class Binding : ConfigurationElement
    {
        internal Binding(XElement element) : base(element)
        {
        }

        public string Protocol => Get("protocol");

        /// <summary>"address:port:host", where "*" is every address.</summary>
        public string BindingInformation
        {
            get => Get("bindingInformation");
            set => Set("bindingInformation", value);
        }

        public IPEndPoint EndPoint
        {
            get
            {
                string[] parts = BindingInformation.Split(':');
                IPAddress address = parts[0] == "*" || parts[0].Length == 0 ? IPAddress.Any : IPAddress.Parse(parts[0]);
                return new IPEndPoint(address, int.Parse(parts[1]));
            }
        }
    }

    public sealed class ApplicationCollection : ElementCollection<Application>
    {
        internal ApplicationCollection(XElement applications) : base(applications, "application", e => new Application(e))
        {
        }

        public Application this[string path] => this.First(a => a.Path.Equals(path, StringComparison.OrdinalIgnoreCase));

        public Application Add(string path, string physicalPath)
        {
            Application application = AddElement(new XElement("application", new XAttribute("path", path), new XElement("virtualDirectories")));
            application.VirtualDirectories.AddElement(new XElement("virtualDirectory", new XAttribute("path", "/"), new XAttribute("physicalPath", physicalPath)));
            return application;
        }

        public void Remove(Application element) => element.Element.Remove();
    }

    public sealed class Application : ConfigurationElement
    {
        internal Application(XElement element) : base(element)
        {
        }

        public string Path => Get("path");

        public string ApplicationPoolName
        {
            get => Get("applicationPool");
            set => Set("applicationPool", value);
        }

        public VirtualDirectoryCollection VirtualDirectories => new VirtualDirectoryCollection(Element.Element("virtualDirectories")!);
    }

    public sealed class VirtualDirectoryCollection : ElementCollection<VirtualDirectory>
    {
        internal VirtualDirectoryCollection(XElement directories) : base(directories, "virtualDirectory", e => new VirtualDirectory(e))
        {
        }

        public VirtualDirectory this[string path] => this.First(d => d.Path.Equals(path, StringComparison.OrdinalIgnoreCase));
    }

    public sealed class VirtualDirectory : ConfigurationElement
    {
        internal VirtualDirectory(XElement element) : base(element)
        {
        }

        public string Path => Get("path");

        public string PhysicalPath
        {
            get => Get("physicalPath");
            set => Set("physicalPath", value);
        }
    }

    public sealed class ApplicationPoolCollection : ElementCollection<ApplicationPool>
    {
        internal ApplicationPoolCollection(XElement pools) : base(pools, "add", e => new ApplicationPool(e))
        {
        }

        /// <summary>
        /// A duplicate name adds a second pool here, where IIS throws on a duplicate key.
        /// </summary>
        public ApplicationPool Add(string name) => AddElement(new XElement("add", new XAttribute("name", name)));
    }

    public sealed class ApplicationPool : ConfigurationElement
    {
        internal ApplicationPool(XElement element) : base(element)
        {
        }

        public string Name => Get("name");

        public string ManagedRuntimeVersion
        {
            get => Get("managedRuntimeVersion");
            set => Set("managedRuntimeVersion", value);
        }

        public ManagedPipelineMode ManagedPipelineMode
        {
            get => Get("managedPipelineMode") == "Classic" ? ManagedPipelineMode.Classic : ManagedPipelineMode.Integrated;
            set => Set("managedPipelineMode", value.ToString());
        }
    }
}
