/*
 * Process-wide lookup of driver tags keyed by "TaskName.TagName", shared by the controller and the
 * hosting component. The map starts empty, so SetDriver must run before lookups find anything.
 * SetDriver rebuilds the map from the driver's regular tasks and then its internal tasks.
 */
using System.Collections.Generic;

namespace QUADANIX.WebAPI.Repository
{
    public class DataRepository
    {
        private static volatile DataRepository instance;
        private static readonly object keyLock = new object();
        private readonly Dictionary<string, ITag> mappingTag;

        public static DataRepository Instance
        {
            get
            {
                // Double-checked locking: the volatile field lets the unlocked check see a fully
                // built instance, and the second check inside the lock stops two threads from both
                // creating one.
                if (instance == null)
                {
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
        }

        public void SetDriver(iDriver driver)
        {
            mappingTag.Clear();
            SetTagFromTask(driver.TaskCollection);
            // Internal tasks are added second, so if task "A" with tag "B" exists in both sets,
            // key "A.B" holds the internal tag.
            SetTagFromTask(driver.InternalTaskCollection);
        }

        public ITag GetTag(string name)
        {
            if (name == null)
                return null;

            if (mappingTag.TryGetValue(name, out ITag tag))
                return tag;

            return null;
        }

        public IEnumerable<ITag> GetTagCollection()
        {
            return mappingTag.Values;
        }

        private void SetTagFromTask(IEnumerable<ITask> tasks)
        {
            foreach (var task in tasks)
            {
                var taskName = task.Name;
                var tags = task.TagCollection;
                foreach (var tag in tags)
                {
                    var tagName = tag.Name;
                    mappingTag[$"{taskName}.{tagName}"] = tag;
                }
            }
        }
    }
}
