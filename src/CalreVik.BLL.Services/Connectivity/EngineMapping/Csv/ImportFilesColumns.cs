/*
 * Pairs a field identifier string with an integer column index, and marks both properties as
 * DataMember.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Csv
{
    public class ImportFilesColumns
    {
        [DataMember]
        public string FieldId { get; set; }
        [DataMember]
        public int ColumnsIndex { get; set; }
    }
}
