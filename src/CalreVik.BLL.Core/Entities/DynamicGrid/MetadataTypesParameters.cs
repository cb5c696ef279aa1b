/*
 * Carries the metadata type ids for a stored procedure and serializes them as JSON.
 * LanguageChangesParameters derives from it and reuses the same serializer.
 */
using CalreVik.Framework.DAL.StoredProcedureExecution;
using Newtonsoft.Json;

namespace CalreVik.BLL.Core.Entities.DynamicGrid
{
    /// <summary>
    /// Paramètres pour la procédure stockée "GetMetadataTypesChanges"
    /// </summary>
    [Serializable]
    public class MetadataTypesParameters : ISerializableParameter
    {
        #region >> Data members

        #region >> Properties 
        /// <summary>
        /// Identifiants des types de métadonnées à vérifier
        /// </summary>
        public List<long> MetadataTypeIds { get; set; }
        #endregion >> Properties 

        #endregion >> Data members 

        public MetadataTypesParameters()
        {
            MetadataTypeIds = new List<long>();
        }

        #region >> ISerializableParameter implementation
        /// <summary>
        /// Renvoie les paramètres de la procédure stockée sous la forme d'une chaîne JSON
        /// </summary>
        public string GetSerializedParameters()
        {
            // Serializing the runtime object means a derived instance also writes its own lists. A
            // plain instance with ids 4 and 9 gives {"MetadataTypeIds":[4,9]}.
            return JsonConvert.SerializeObject(this);
        }
        #endregion >> ISerializableParameter implementation
    }
}
