/*
 * Carries field ids for a stored procedure and serializes them to JSON for the
 * ISerializableParameter contract.
 */
using CalreVik.Framework.DAL.StoredProcedureExecution;
using Newtonsoft.Json;

namespace CalreVik.BLL.Core.Entities.DynamicGrid
{
    /// <summary>
    /// Paramètres pour la procédure stockée "GetValuesChanges"
    /// </summary>
    [Serializable]
    public class FieldsChangesParameters : ISerializableParameter
    {
        #region >> Public API

        public List<long> FieldIds { get; set; }
        #endregion >> Public API

        public FieldsChangesParameters()
        {
            FieldIds = new List<long>();
        }

        #region >> ISerializableParameter implementation
        /// <summary>
        /// Renvoie les paramètres de la procédure stockée sous la forme d'une chaîne JSON
        /// </summary>
        public string GetSerializedParameters()
        {
            // With default Json.NET settings, fields 2 and 5 serialize as {"FieldIds":[2,5]}. An
            // untouched instance gives {"FieldIds":[]} because the constructor creates the list.
            return JsonConvert.SerializeObject(this);
        }
        #endregion >> ISerializableParameter implementation
    }
}
