namespace CalreVik.Front.UI.Areas.Import.Constants
{
    /// <summary>
    /// Type element key array to valid object creation or update
    /// </summary>
    public class TypeElementKeys
    {
        /// <summary>
        /// Unique constant for Document type
        /// </summary>
        public const string Document = "Doc";
        /// <summary>
        /// Unique constant for Unv type
        /// </summary>
        public const string Unv = "Unv";
        /// <summary>
        /// Unique constant for Unx type
        /// </summary>
        public const string Unx = "Unx";
        /// <summary>
        /// Unique constant for Repository type
        /// </summary>
        public const string Repository = "Rep";
        /// <summary>
        /// Unique constant for Semantic type
        /// </summary>
        public const string Semantic = "Sem";
    }
}
