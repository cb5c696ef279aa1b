/*
 * Parameters for listing metadata instances of one type through the API, filtered by domain and
 * state ids and paged with Skip and Take, serialized whole to JSON through ISerializableParameter.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using CalreVik.Framework.DAL.StoredProcedureExecution;
using Newtonsoft.Json.Linq;

namespace CalreVik.BLL.Core.Entities.API
{
    [Serializable]
    public class MetadataInstanceListForApiParameters: ISerializableParameter
    {
        public long MetadataTypeId { get; set; }

        public List<long> DomainIds { get; set; }

        public List<long> StateIds { get; set; }

        public int Skip { get; set; }

        public int Take { get; set; }

        /// <summary>
        /// With empty lists, the JSON carries [] rather than null when no filter ids are added.
        /// </summary>
        public MetadataInstanceListForApiParameters()
        { 
            DomainIds = new(); 
            StateIds = new(); 
        }

        public string GetSerializedParameters()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    }
}
