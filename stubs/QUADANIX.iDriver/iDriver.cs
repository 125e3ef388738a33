// Stand-in for the SCADA driver (QUADANIX.iDriver and its tags), which connects to the SCADA server in the real
// runtime. Here the tasks and tags live in one XML tag file, the one the designer tools read:
//   <Root><Task><TaskName Value="T"/><Description Value=""/><Tag TagName="Tag1" Value="1" Status="Good"/></Task>
//         <InternalTask><TaskName Value="I"/><Description Value=""/><Tag InternalTagName="x" Value="0"/></InternalTask></Root>
// The file is ProjectFile when set, else Tag_file.XML in the working folder. A write saves the file; a change that
// another process makes to it is picked up within a second, so one file shared by several programs stands in for the
// server.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;

namespace QUADANIX
{
    public delegate void ConstructionCompletedHandler();

    public class TagValueEventArgs : EventArgs
    {
    }

    public interface ITask
    {
        string Name { get; }
        IEnumerable<ITag> TagCollection { get; }
    }

    public interface ITag
    {
        string Name { get; }
        ITask Task { get; }
        string Value { get; }
        string Status { get; }
        string TimeStamp { get; }
        event EventHandler<TagValueEventArgs> TagValueChanged;
        void ASynWrite(string value);
    }

    public class Tag : ITag
    {
        private readonly iDriver driver;

        internal Tag(iDriver driver, ITask task, string name, string value, string status)
        {
            this.driver = driver;
            Task = task;
            Name = name;
            Value = value;
            Status = status;
            TimeStamp = DateTime.Now.ToString("HH:mm:ss");
        }

        public string Name { get; }
        public ITask Task { get; }
        public string Value { get; private set; }
        public string Status { get; private set; }
        public string TimeStamp { get; private set; }
        public event EventHandler<TagValueEventArgs> TagValueChanged;

        /// <summary>Sets the value and the time stamp, raises TagValueChanged and saves the tag file.</summary>
        public void ASynWrite(string value)
        {
            Update(value, Status);
            driver.Save(this);
        }

        internal void Update(string value, string status)
        {
            bool changed;
            lock (this)
            {
                changed = Value != value || Status != status;
                Value = value;
                Status = status;
                TimeStamp = DateTime.Now.ToString("HH:mm:ss");
            }
            if (changed) TagValueChanged?.Invoke(this, new TagValueEventArgs());
        }
    }

    public class iDriver : Component
    {
        private class DriverTask : ITask
        {
            public string Name { get; set; }
            public List<Tag> Tags { get; } = new List<Tag>();
            public IEnumerable<ITag> TagCollection => Tags;
            public bool Internal { get; set; }
        }

        private readonly List<DriverTask> tasks = new List<DriverTask>();
        private readonly object fileLock = new object();
        private Timer startTimer, watchTimer;
        private string lastSeen;
        private int waitingTime = 3000;

        /// <summary>
        /// Loads the tags and raises ConstructionCompleted once, on a worker thread: in a WinForms program with a
        /// message loop once that loop runs (so after the form's InitializeComponent), else WaitingTime ms after the last setting.
        /// </summary>
        public iDriver()
        {
            var context = SynchronizationContext.Current as System.Windows.Forms.WindowsFormsSynchronizationContext;
            if (context != null)
                context.Post(_ => new Thread(Construct) { IsBackground = true }.Start(), null);
            else
                startTimer = new Timer(_ => Construct(), null, waitingTime, Timeout.Infinite);
        }

        public event ConstructionCompletedHandler ConstructionCompleted;

        public bool Designmode { get; set; }
        public ulong GetTaskTimeOut { get; set; }
        public int MaxTagWriteTimes { get; set; }
        public string ProjectFile { get; set; }

        public int WaitingTime
        {
            get { return waitingTime; }
            set
            {
                waitingTime = value;
                startTimer?.Change(Math.Max(0, value), Timeout.Infinite);
            }
        }

        public IEnumerable<ITask> TaskCollection => tasks.Where(t => !t.Internal).ToList();
        public IEnumerable<ITask> InternalTaskCollection => tasks.Where(t => t.Internal).ToList();

        /// <summary>The tag "Task.Tag", or null.</summary>
        public ITag GetTagByName(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            int dot = name.IndexOf('.');
            if (dot < 0) return null;
            string taskName = name.Substring(0, dot), tagName = name.Substring(dot + 1);
            return tasks.Where(t => t.Name == taskName).SelectMany(t => t.Tags).FirstOrDefault(t => t.Name == tagName);
        }

        private string FilePath => string.IsNullOrEmpty(ProjectFile) ? "Tag_file.XML" : ProjectFile;

        private void Construct()
        {
            startTimer?.Dispose();
            startTimer = null;
            lock (fileLock)
            {
                var doc = Read();
                if (doc != null)
                    foreach (XmlElement node in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
                    {
                        bool isInternal = node.Name == "InternalTask";
                        if (!isInternal && node.Name != "Task") continue;
                        var children = node.ChildNodes.OfType<XmlElement>().ToList();
                        var task = new DriverTask { Name = children.Count > 0 ? children[0].GetAttribute("Value") : "", Internal = isInternal };
                        foreach (var element in children.Skip(2))
                            task.Tags.Add(new Tag(this, task, NameOf(element), element.GetAttribute("Value"), StatusOf(element)));
                        tasks.Add(task);
                    }
            }
            watchTimer = new Timer(_ => Watch(), null, 500, 500);
            ConstructionCompleted?.Invoke();
        }

        private static string NameOf(XmlElement element) =>
            element.HasAttribute("InternalTagName") ? element.GetAttribute("InternalTagName") : element.GetAttribute("TagName");

        private static string StatusOf(XmlElement element) =>
            element.HasAttribute("Status") ? element.GetAttribute("Status") : "Good";

        private XmlDocument Read()
        {
            if (!File.Exists(FilePath)) return null;
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    string text = File.ReadAllText(FilePath);
                    var doc = new XmlDocument { XmlResolver = null };
                    doc.LoadXml(text);
                    lastSeen = text;
                    return doc;
                }
                catch (Exception) when (attempt < 5)
                {
                    Thread.Sleep(50);
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        private IEnumerable<(Tag tag, XmlElement element)> Match(XmlDocument doc)
        {
            foreach (XmlElement node in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                var children = node.ChildNodes.OfType<XmlElement>().ToList();
                if (children.Count == 0) continue;
                var task = tasks.FirstOrDefault(t => t.Name == children[0].GetAttribute("Value") && t.Internal == (node.Name == "InternalTask"));
                if (task == null) continue;
                foreach (var element in children.Skip(2))
                {
                    var tag = task.Tags.FirstOrDefault(t => t.Name == NameOf(element));
                    if (tag != null) yield return (tag, element);
                }
            }
        }

        /// <summary>Picks up a change that another process made to the tag file.</summary>
        private void Watch()
        {
            List<(Tag tag, XmlElement element)> changes;
            lock (fileLock)
            {
                string seen = lastSeen;
                try
                {
                    if (!File.Exists(FilePath) || File.ReadAllText(FilePath) == seen) return;
                }
                catch (IOException)
                {
                    return;
                }
                var doc = Read();
                if (doc == null) return;
                changes = ChangedSince(seen, doc);
            }
            foreach (var (tag, element) in changes)
                tag.Update(element.GetAttribute("Value"), StatusOf(element));
        }

        /// <summary>The tags whose value or status in the file differs from the text this driver last read or wrote
        /// there: the changes of other processes, leaving alone this process's writes still on their way. None, without
        /// parsing, when the file read just now (lastSeen) still holds that text.</summary>
        private List<(Tag tag, XmlElement element)> ChangedSince(string seen, XmlDocument doc)
        {
            if (seen == lastSeen) return new List<(Tag tag, XmlElement element)>();
            string Entry(XmlElement element) => element.GetAttribute("Value") + "\n" + StatusOf(element);
            var before = new XmlDocument { XmlResolver = null };
            before.LoadXml(seen ?? "<Root/>");
            var old = new Dictionary<Tag, string>();
            foreach (var (tag, element) in Match(before)) old[tag] = Entry(element);
            return Match(doc).Where(c => !old.TryGetValue(c.tag, out string entry) || entry != Entry(c.element)).ToList();
        }

        /// <summary>Writes one tag's value into the tag file, keeping what other processes wrote there.</summary>
        internal void Save(Tag tag)
        {
            List<(Tag tag, XmlElement element)> changes;
            lock (fileLock)
            {
                string seen = lastSeen;
                var doc = Read();
                if (doc == null) return;
                changes = ChangedSince(seen, doc);
                foreach (var (match, element) in Match(doc))
                    if (match == tag) element.SetAttribute("Value", tag.Value);
                string temp = FilePath + ".tmp" + System.Diagnostics.Process.GetCurrentProcess().Id;
                doc.Save(temp);
                lastSeen = File.ReadAllText(temp);
                File.Replace(temp, FilePath, null);
            }
            foreach (var (other, element) in changes)
                if (other != tag) other.Update(element.GetAttribute("Value"), StatusOf(element));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                startTimer?.Dispose();
                watchTimer?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
