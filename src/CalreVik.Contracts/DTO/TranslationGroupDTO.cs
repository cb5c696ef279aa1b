/*
 * Describes a translation group with a key, a translation type id, a description and an update
 * flag.
 */
using CalreVik.Connectivity.Common;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// This DataContract sets no Name, so the contract name defaults to the class name
    /// TranslationGroupDTO rather than a shorter one.
    /// </summary>
    [DataContract]
    [DebuggerDisplay("TranslationGroupDTO Id={Id}")]
    public class TranslationGroupDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public string TranslationGroupKey { get; set; }
        [DataMember]
        public long TranslationTypeId { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
        [DataMember]
        public bool UserUpdatable { get; set; }
    }

}
