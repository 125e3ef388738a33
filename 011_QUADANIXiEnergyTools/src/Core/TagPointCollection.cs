/*
 * Keeps a bounded, lock-guarded buffer of tag points ordered by TagPoint's own comparison. Add
 * sorts the list and drops the lowest entries to make room, Get returns a sorted copy, and Reset
 * keeps only the highest point so the next series continues from it.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUADANIX.iEnergyTools.Core
{
    public class TagPointCollection
    {
        private readonly object keyLock;

        private readonly List<TagPoint> pointCollection;

        private readonly int maxCount;

        public TagPointCollection(int maxCount)
        {
            keyLock = new object();
            pointCollection = new List<TagPoint>();
            this.maxCount = maxCount;
        }

        public void Add(TagPoint powerPoint)
        {
            lock (keyLock)
            {
                // Sorting first puts the lowest point at index 0, so the loop below removes the
                // lowest points. The new point is appended unsorted.
                pointCollection.Sort();

                int count = pointCollection.Count;
                // With maxCount 3 and three points held, one point is removed, so the count is
                // still 3 after the add.
                while (count >= maxCount)
                {
                    pointCollection.RemoveAt(0);
                    count = pointCollection.Count;
                }

                pointCollection.Add(powerPoint);
            }
        }

        public TagPoint[] Get()
        {
            lock (keyLock)
            {
                // Get returns a sorted copy, so callers can use it outside the lock without seeing
                // later changes.
                TagPoint[] array = pointCollection.ToArray();
                System.Array.Sort(array);

                return array;
            }
        }

        public void Reset()
        {
            lock (keyLock)
            {
                int count = pointCollection.Count;
                if (count == 0) return;

                TagPoint latestPoint = pointCollection.Max();

                pointCollection.Clear();
                pointCollection.Add(latestPoint);
            }
        }
    }
}
