// Stand-in for the CredentialManagement library, which keeps generic credentials in the Windows credential store
// (not here): the members 004 BlockchainPublisher calls. The credentials are kept, one element per target, in the
// user's own file credentials.xml under the application data folder (CredentialManagement/credentials.xml).
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CredentialManagement
{
    public enum CredentialType
    {
        Generic = 1
    }

    /// <summary>How long the credential store keeps a credential; this stand-in's file keeps every one.</summary>
    public enum PersistanceType
    {
        Session = 1,
        LocalComputer = 2
    }

    public class Credential
    {
        public string Target { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public CredentialType Type { get; set; } = CredentialType.Generic;
        public PersistanceType PersistanceType { get; set; } = PersistanceType.Session;

        static string StoreFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            "CredentialManagement", "credentials.xml");

        static XDocument Read() => File.Exists(StoreFile) ? XDocument.Load(StoreFile) : new XDocument(new XElement("Credentials"));

        XElement Find(XDocument store) => store.Root.Elements("Credential").FirstOrDefault(e => (string)e.Attribute("Target") == Target);

        /// <summary>Stores the credential under its target, replacing the one stored there before.</summary>
        public bool Save()
        {
            if (string.IsNullOrEmpty(Target)) throw new InvalidOperationException("Target must be set");
            var store = Read();
            Find(store)?.Remove();
            store.Root.Add(new XElement("Credential", new XAttribute("Target", Target), new XAttribute("Type", Type),
                new XAttribute("Username", Username ?? ""), new XAttribute("Password", Password ?? "")));
            Directory.CreateDirectory(Path.GetDirectoryName(StoreFile));
            store.Save(StoreFile);
            return true;
        }

        /// <summary>Reads the credential stored under the target; false when there is none.</summary>
        public bool Load()
        {
            var element = Find(Read());
            if (element == null) return false;
            Username = (string)element.Attribute("Username");
            Password = (string)element.Attribute("Password");
            Type = (CredentialType)Enum.Parse(typeof(CredentialType), (string)element.Attribute("Type"));
            return true;
        }

        /// <summary>Removes the credential stored under the target; false when there was none.</summary>
        public bool Delete()
        {
            var store = Read();
            var element = Find(store);
            if (element == null) return false;
            element.Remove();
            store.Save(StoreFile);
            return true;
        }
    }
}
