/*
 * Carries one 'Language' row under the contract name "Language". It holds display names, a Windows
 * locale identifier, an ISO name, picture and style keys, and ordering and visibility flags.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'Language'.
    /// </summary>
    [DebuggerDisplay("LanguageDTO Id={Id}")]
    [DataContract(Name = "Language")]
    public class LanguageDTO
    {
        [DataMember]
        public Int64? Id { get; set; }
        [DataMember]
        public String EnglishName { get; set; }
        [DataMember]
        public String NativeName { get; set; }
        /// <summary>
        /// LCID is a non-nullable Int32. If the payload omits it, it deserializes as 0 rather than
        /// null.
        /// </summary>
        [DataMember]
        public Int32 LCID { get; set; }
        [DataMember]
        public String ISOName { get; set; }
        [DataMember]
        public String PictureKey { get; set; }
        [DataMember]
        public String StyleKey { get; set; }
        [DataMember]
        public Int32? DisplayOrder { get; set; }
        /// <summary>
        /// IsDefault is a per-row flag. Nothing here stops several languages from being marked as
        /// default at once.
        /// </summary>
        [DataMember]
        public Boolean IsDefault { get; set; }
        [DataMember]
        public Boolean IsVisible { get; set; }
    }
}
