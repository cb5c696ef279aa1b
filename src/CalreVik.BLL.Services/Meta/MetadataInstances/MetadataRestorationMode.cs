namespace CalreVik.BLL.Services.Meta.MetadataInstances
{
    /// <summary>
    /// Where a metadata restoration is requested from
    /// </summary>
    public enum MetadataRestorationMode
    {
        /// <summary>
        /// Restoration started from the sheet of the metadata itself.
        /// </summary>
        MetadataSheet,
        /// <summary>
        /// Restoration started from the recycle bin list.
        /// </summary>
        RecycleBinPage
    }
}
