/*
 * Carries one 'TranslationGroup' row. Its bare DataContract sets no Name, so the contract name is
 * the class name "TranslationGroupDTO", not "TranslationGroup".
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'TranslationGroup'.
    /// </summary>
    [DebuggerDisplay("TranslationGroupDTO Id={Id}")]
    [DataContract]
    public class TranslationGroupDTO
    {
        [DataMember]
        public Int64? Id { get; set; }
        [DataMember]
        public String TranslationGroupKey { get; set; }
        /// <summary>
        /// TranslationTypeId is non-nullable, so it arrives as 0 when the payload omits it.
        /// </summary>
        [DataMember]
        public Int64 TranslationTypeId { get; set; }
        [DataMember]
        public String InternalDescription { get; set; }
        [DataMember]
        public Boolean UserUpdatable { get; set; }
    }
}
