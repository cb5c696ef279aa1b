namespace CalreVik.Front.BLL.FilterMenu
{
    /// <summary>
    ///     Hold the element belonging to a filter element -> meta-data, domain or tag at the moment
    /// </summary>
    public enum FilterMenuElementEnum
    {
        /// <summary>
        /// Values are set explicitly from 1, so zero, the default, matches no element.
        /// </summary>
        MetadataType = 1,
        Domain = 2,
        Tag = 3
    }
}
