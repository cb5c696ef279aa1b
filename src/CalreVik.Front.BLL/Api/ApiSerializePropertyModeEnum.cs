namespace CalreVik.Front.BLL.Api
{
    /// <summary>
    /// An enumeration of the ways in which properties are serialized.
    /// </summary>
    public enum ApiSerializePropertyModeEnum
    {
        /// <summary>
        /// All properties are serialized
        /// </summary>
        COMPLETE,

        /// <summary>
        /// Simple properties are serialized
        /// </summary>
        SIMPLE,
        
        /// <summary>
        /// SPECIFIC is 2; inserting a value before it shifts any stored integer.
        /// </summary>
        SPECIFIC
    }
}
