/*
 * Keeps one process-wide map from "task.tag" names to driver tags, plus a parallel map of
 * TagAdvanced entries under the same keys. SetDriver rebuilds both maps from a driver's tasks.
 * GetTag and GetTagCollection then read them, and both maps stay empty until SetDriver runs.
 */
using QUADANIX;
using System.Collections.Generic;
using WebAPI.Models;

namespace WebAPI.Repository
{
    public class DataRepository
    {
        private static volatile DataRepository instance;

        private readonly Dictionary<string, ITag> mappingTag;
        private readonly Dictionary<string, TagAdvanced> mappingTagAdvanced;

        public static DataRepository Instance
        {
            get
            {
                if (instance == null)
                {
                    // The second null check inside the lock stops two threads that both saw null
                    // from each creating an instance.
                    lock (keyLock)
                    {
                        if (instance == null)
                        {
                            instance = new DataRepository();
                        }
                    }
                }

                return instance;
            }
        }

        private DataRepository()
        {
            mappingTag = new Dictionary<string, ITag>();
            mappingTagAdvanced = new Dictionary<string, TagAdvanced>();
        }

        public void SetDriver(iDriver driver)
        {
            // Clearing first drops tags from any previously set driver.
            mappingTag.Clear();
            mappingTagAdvanced.Clear();
            foreach (var task in driver.TaskCollection)
            {
                var taskName = task.Name;
                foreach (var itag in task.TagCollection)
                {
                    var advanced = new TagAdvanced
                    {
                        Itag = itag,
                        AccessWrite = (itag as Tag).AccessRight,
                        DataType = (itag as Tag).TagType,
                    };

                    var tagName = itag.Name;
                    // Task "T1" and tag "Level" give key "T1.Level"; a repeated key overwrites the
                    // earlier entry instead of throwing.
                    mappingTag[taskName + "." + tagName] = itag;
                    mappingTagAdvanced[taskName + "." + tagName] = advanced;
                }
            }
        }

        public ITag GetTag(string name)
        {
            // Unknown names yield null rather than throwing.
            if (mappingTag.TryGetValue(name, out ITag itag)) return itag;
            return null;
        }

        public IEnumerable<TagAdvanced> GetTagCollection()
        {
            return mappingTagAdvanced.Values;
        }

        private static readonly object keyLock = new object();
    }
}
