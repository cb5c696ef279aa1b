/*
 * Carries the metadata ids passed to a stored procedure and turns them into JSON through the
 * ISerializableParameter contract.
 */
using CalreVik.Framework.DAL.StoredProcedureExecution;
using Newtonsoft.Json;

namespace CalreVik.BLL.Core.Entities.DynamicGrid
{
    /// <summary>
    /// Paramètres pour la procédure stockée "UpdateValuesChanges"
    /// </summary>
    [Serializable]
    public class FieldValuesChangesParameters : ISerializableParameter
    {

        #region >> Public API

        public List<long> MetadataIds { get; set; }

        #endregion >> Public API

        public FieldValuesChangesParameters()
        {
            MetadataIds = new List<long>();
        }

        #region >> ISerializableParameter implementation
        /// <summary>
        /// Renvoie les paramètres de la procédure stockée sous la forme d'une chaîne JSON
        /// </summary>
        public string GetSerializedParameters()
        {
            // Json.NET writes every public property, so ids 3 and 8 give {"MetadataIds":[3,8]}.
            // The list created in the constructor yields [] rather than null.
            return JsonConvert.SerializeObject(this);
        }
        #endregion >> ISerializableParameter implementation
    }
}
