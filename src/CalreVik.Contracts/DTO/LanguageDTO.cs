/*
 * Describes a language for transfer under the contract name Language, with English and native
 * names, an LCID, an ISO name, picture and style keys, a display order and default and visibility
 * flags.
 */
using CalreVik.Connectivity.Common;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{
    [DataContract(Name = "Language")]
    [DebuggerDisplay("LanguageDTO Id={Id}")]
    public class LanguageDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public string EnglishName { get; set; }
        [DataMember]
        public string NativeName { get; set; }
        /// <summary>
        /// LCID is a non-nullable int, so an unset value is sent as 0.
        /// </summary>
        [DataMember]
        public int LCID { get; set; }
        [DataMember]
        public string ISOName { get; set; }
        [DataMember]
        public string PictureKey { get; set; }
        [DataMember]
        public string StyleKey { get; set; }
        [DataMember]
        public int? DisplayOrder { get; set; }
        [DataMember]
        public bool IsDefault { get; set; }
        [DataMember]
        public bool IsVisible { get; set; }
    }

}
