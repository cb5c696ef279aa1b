/*
 * Describes a database function as a table-like element that carries its definition, data type and
 * output type. Its parameters are stored in the base element collection and are read back as a new
 * list on each get.
 */
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases
{
    [DataContract]
    public class FunctionElement : TableElementBase
    {
        [DataMember]
        public SqlDataType DataType { get; set; }
        [DataMember]
        public string FunctionDefinition { get; set; }
        [DataMember]
        public string OuputType { get; set; }
        [DataMember]
        public List<ParameterFunctionElement> Parameters
        {
            get => GetElements<ParameterFunctionElement>().ToList();
            set => AddElements(value);
        }
    }
}
