/*
 * Bundles a metadata type, a language, a set of metadata instances and field internal names for a
 * stored procedure, serialized to JSON by Json.NET.
 */
using CalreVik.Framework.DAL.StoredProcedureExecution;
using Newtonsoft.Json;

namespace CalreVik.BLL.Core.Entities.DynamicGrid
{

    [Serializable]
    public class ReferenceFieldListParameter : ISerializableParameter
    {
        #region >> Public API
        public long MetadataTypeId { get; set; }
        public long LanguageId { get; set; }
        public List<long> MetadataInstancesIds { get; set; }
        public List<string> InternalNameFields { get; set; }
        #endregion >> Public API

        /// <summary>
        /// Both lists start empty, so they serialize as [] rather than null. The two ids default to
        /// zero until set.
        /// </summary>
        public ReferenceFieldListParameter()
        {
            MetadataInstancesIds = new List<long>();
            InternalNameFields = new List<string>();
        }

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
