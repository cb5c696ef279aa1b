/*
 * Holds one metadata type id with its field ids, used as an item of
 * FullTextSearchListParameters.MetadataTypeFilter and serializable on its own to JSON.
 */
using CalreVik.Framework.DAL.StoredProcedureExecution;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Entities.FullTextSearch
{
    public class FullTextMetadataTypeFilter : ISerializableParameter
    {
        public long MetadataTypeId { get; set; }
        public List<long> FieldIds { get; set; }

        public FullTextMetadataTypeFilter()
        {
            // Starting with an empty list keeps FieldIds from serializing as null.
            FieldIds = new List<long>();
        }

        public string GetSerializedParameters()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
