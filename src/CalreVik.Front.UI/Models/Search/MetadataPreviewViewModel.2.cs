#region Usings directives


#endregion

namespace CalreVik.Front.UI.Models.Search
{
    /// <summary>
    /// Metadata preview view
    /// </summary>
    public class MetadataPreviewViewModel
    {
        /// <summary>
        /// Instanciates a new instance of MetaDataPreviewViewModel
        /// </summary>
        public MetadataPreviewViewModel()
        {
        }
    }
}
