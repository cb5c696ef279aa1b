/*
 * Holds one workflow id with the state ids to match, used as an item of the search parameters'
 * WorkflowFilter list and serializable to JSON.
 */
using CalreVik.Framework.DAL.StoredProcedureExecution;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Entities.FullTextSearch
{
    public class FullTextWorkflowFilter : ISerializableParameter
    {
        public long WorkflowId { get; set; }
        public List<long> StateIds { get; set; }

        public FullTextWorkflowFilter()
        {
            // An empty default list keeps StateIds from serializing as null.
            StateIds = new List<long>();
        }

        public string GetSerializedParameters()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
