using System;

namespace QUADANIX.iEnergyTools.Core
{
    /// <summary>
    /// One reading of a tag; points sort by time stamp. A bad point (Status false) adds no area to
    /// the intervals it bounds.
    /// </summary>
    public class TagPoint : IComparable<TagPoint>, IComparable
    {
        public DateTime TimeStamp { get; set; }

        public double Value { get; set; }

        public bool Status { get; set; }

        public int CompareTo(TagPoint other) => other == null ? 1 : TimeStamp.CompareTo(other.TimeStamp);

        public int CompareTo(object obj) => CompareTo(obj as TagPoint);

        /// <summary>
        /// Reads the text of a tag as a point. It is bad when the tag is not good, the text is no
        /// number, or the value lies outside low..high (NaN included).
        /// </summary>
        internal static TagPoint Read(ITag tag, string text, DateTime timeStamp, double low, double high)
        {
            bool parsed = double.TryParse(text, out double value);
            return new TagPoint
            {
                TimeStamp = timeStamp,
                Value = parsed ? value : 0,
                Status = tag != null && tag.Status == "Good" && parsed && value >= low && value <= high
            };
        }
    }
}
