/*
 * Describes a CSV-based element through the common element contract, with an optional stream name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Csv
{
    /// <summary>
    /// DataContractSerializer writes only the members marked DataMember, so only Name and Stream
    /// travel when this is serialized.
    /// </summary>
    [DataContract]
    public class CsvElement : ICartographyElement
    {
        #region Properties

        [DataMember]
        public string? Name { get; set; }

        public string? Description { get; set; }

        public string? Uid { get; set; }

        /// <summary>
        /// This property is get-only and never assigned, so it stays null.
        /// </summary>
        public string? TypeName { get; }

        public string? InternalIdentifiant { get; set; }

        public MessageElements MessageElements { get; set; }

        [DataMember]
        public string? Stream { get; set; }

        public bool UndeletableMetaDataAndAssociation { get; set; }

        #endregion
        /// <summary>
        /// Always returns an empty sequence, so this element adds no lines to any summary.
        /// </summary>
        public IEnumerable<string> BuildTextSummary()
        {
            return Array.Empty<string>();
        }
    }
}
