/*
 * Adds metadata type ids to the reset parameters. The class lists ISerializableParameter again, so
 * interface calls reach its own GetSerializedParameters.
 */
using CalreVik.Framework.DAL.StoredProcedureExecution;
using Newtonsoft.Json;

namespace CalreVik.BLL.Core.Entities.DynamicGrid
{

    public class ReferenceFieldRefreshParameter : ResetReferenceFieldParameter, ISerializableParameter
    {
        #region >> Public API
        public List<long> MetadataTypeIds { get; set; }
        #endregion >> Public API

        public ReferenceFieldRefreshParameter() : base()
        {
            MetadataTypeIds = new List<long>();
        }

        #region >> ISerializableParameter implementation
        /// <summary>
        /// Renvoie les paramètres de la procédure stockée sous la forme d'une chaîne JSON
        /// </summary>
        public new string GetSerializedParameters()
        {
            // Hides the base method but gives the same output: both serialize the runtime object,
            // writing MetadataIds, FieldIds and MetadataTypeIds.
            return JsonConvert.SerializeObject(this);
        }
        #endregion >> ISerializableParameter implementation
    }
}
