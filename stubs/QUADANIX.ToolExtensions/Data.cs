// Stand-in for QUADANIX.ToolExtensions.Data of the maker's helper library.
namespace QUADANIX.ToolExtensions.Data
{
    /// <summary>A property text that is either a tag name or a literal between double quotes.</summary>
    public class DataTool
    {
        private readonly string literal;

        public DataTool(iDriver driver, string source)
        {
            source = (source ?? "").Trim();
            if (source.Length >= 2 && source.StartsWith("\"") && source.EndsWith("\""))
                literal = source.Substring(1, source.Length - 2);
            else
                Tag = driver?.GetTagByName(source);
        }

        public bool IsTag => Tag != null;
        public ITag Tag { get; }

        /// <summary>The tag's current value, the literal, or null for an unknown tag.</summary>
        public string Value => Tag != null ? Tag.Value : literal;
    }

    /// <summary>A value kept beside its tag (the tag may be null): Update(value) writes it, Update() reads it again.</summary>
    public class DataWrapper
    {
        private readonly ITag tag;

        public DataWrapper(ITag tag)
        {
            this.tag = tag;
            Value = tag?.Value;
        }

        public string Value { get; private set; }

        public void Update(string value)
        {
            Value = value;
            tag?.ASynWrite(value);
        }

        public void Update()
        {
            if (tag != null) Value = tag.Value;
        }
    }
}
