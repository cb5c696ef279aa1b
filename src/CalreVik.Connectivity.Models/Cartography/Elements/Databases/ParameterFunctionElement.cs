/*
 * Serializable function parameter element that records its SQL data type.
 */
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases
{
    [DataContract]
    public class ParameterFunctionElement : CartographyElementBase
    {
        [DataMember]
        public SqlDataType DataType { get; set; }
    }
}
