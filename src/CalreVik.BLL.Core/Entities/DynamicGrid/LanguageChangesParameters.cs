/*
 * Adds language ids to the metadata type ids. The inherited serializer writes the runtime object,
 * so both lists appear in the JSON.
 */
namespace CalreVik.BLL.Core.Entities.DynamicGrid
{
    /// <summary>
    /// Paramètres pour la procédure stockée "GetLanguageChanges"
    /// </summary>
    [Serializable]
    public class LanguageChangesParameters : MetadataTypesParameters
    {
        #region >> Public API

        public List<long> LanguageIds { get; set; }

        #endregion >> Public API

        public LanguageChangesParameters() : base()
        {
            LanguageIds = new List<long>();
        }
    }
}
