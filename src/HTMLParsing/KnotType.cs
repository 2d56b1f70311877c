namespace HTMLParsing
{
    /// <summary>
    /// סוג איבר
    /// </summary>
    public enum KnotType
    {
        /// <summary>
        /// תגית
        /// </summary>
        Tag,
        /// <summary>
        /// טקסט
        /// </summary>
        Text,
    }
}
