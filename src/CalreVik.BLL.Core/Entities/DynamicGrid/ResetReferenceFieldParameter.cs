/*
 * Pairs metadata ids with field ids for a stored procedure and serializes both lists as JSON.
 * ReferenceFieldRefreshParameter builds on it.
 */
using CalreVik.Framework.DAL.StoredProcedureExecution;
using Newtonsoft.Json;

namespace CalreVik.BLL.Core.Entities.DynamicGrid
{
    public class ResetReferenceFieldParameter : ISerializableParameter
    {
        /// <summary>
        /// The lists start empty, so an instance with nothing added serializes as
        /// {"MetadataIds":[],"FieldIds":[]}.
        /// </summary>
        public ResetReferenceFieldParameter()
        {
            MetadataIds = new List<long>();
            FieldIds = new List<long>();
        }

        public List<long> MetadataIds { get; set; }

        public List<long> FieldIds { get; set; }

        #region >> ISerializableParameter implementation
        /// <summary>
        /// Renvoie les paramètres de la procédure stockée sous la forme d'une chaîne JSON
        /// </summary>
        public string GetSerializedParameters()
        {
            return JsonConvert.SerializeObject(this);
        }
        #endregion >> ISerializableParameter implementation
    }
}
