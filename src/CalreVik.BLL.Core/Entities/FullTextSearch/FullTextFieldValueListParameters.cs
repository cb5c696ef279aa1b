/*
 * Carries a list of field value ids as a stored procedure parameter, serialized to JSON with
 * Newtonsoft.
 */
using CalreVik.Framework.DAL.StoredProcedureExecution;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Entities.FullTextSearch
{
    [Serializable]
    public class FullTextFieldValueListParameters : ISerializableParameter
    {
        public List<long> FieldValueIds { get; set; }

        public FullTextFieldValueListParameters()
        {
            // The list starts empty, so an unused instance serializes an empty array rather than
            // null.
            FieldValueIds = new List<long>();
        }

        public string GetSerializedParameters()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
