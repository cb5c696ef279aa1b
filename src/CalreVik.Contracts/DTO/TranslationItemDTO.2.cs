/*
 * Carries one 'TranslationItem' row under the default contract name "TranslationItemDTO". Unlike
 * most DTOs here, it embeds its group as a whole object rather than an id.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'TranslationItem'.
    /// </summary>
    [DebuggerDisplay("TranslationItemDTO Id={Id}")]
    [DataContract]
    public class TranslationItemDTO
    {
        [DataMember]
        public Int64? Id { get; set; }
        /// <summary>
        /// The group is nested by value. Items that share one group repeat it in full in the
        /// serialized output, and a null leaves the item with no group.
        /// </summary>
        [DataMember]
        public TranslationGroupDTO TranslationGroup { get; set; }
        /// <summary>
        /// ElementId and ElementStringKey are separate members. Either or both may be set.
        /// </summary>
        [DataMember]
        public Int64? ElementId { get; set; }
        [DataMember]
        public String ElementStringKey { get; set; }
        [DataMember]
        public String InternalDescription { get; set; }
        [DataMember]
        public Boolean UserUpdatable { get; set; }
    }
}
