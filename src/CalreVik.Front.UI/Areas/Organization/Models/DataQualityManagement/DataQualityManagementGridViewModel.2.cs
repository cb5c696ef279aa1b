/*
 * One editable row of the data quality grid: Load copies a DataQualityEntry's control, observed
 * metadata, value and identifiers, and SaveQualityEntry reads the posted row back.
 */
using System;
using System.ComponentModel.DataAnnotations;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.DataQuality;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.Organization.Models.DataQualityManagement
{
    public class DataQualityManagementGridViewModel
    {
        /// <summary>
        /// Row number from MapToGridViewModels, starting at 1 on each read; it gives a key even to
        /// rows whose AssociationInstanceId is null.
        /// </summary>
        public long Id { get; set; }
        public long? AssociationInstanceId { get; set; }
        public long AssociationDefinitionId { get; set; }
        public DataQualityControlViewModel Control { get; set; }
        public DataQualityMetadataViewModel Metadata { get; set; }
        /// <summary>
        /// Range(0, 100) is what makes SaveQualityEntry skip writes for out-of-range values; null
        /// is allowed and means no value.
        /// </summary>
        [Editable(true)]
        [DataType("Double")]
        [Range(0, 100)]
        public double? QualityValue { get; set; }


        public void Load(DataQualityEntry entry, long generatedId)
        {
            Control = new DataQualityControlViewModel();
            Control.Load(entry.Control);
            Metadata = new DataQualityMetadataViewModel();
            Metadata.Load(entry.ObservedMetadata);
            Id = generatedId;
            QualityValue = entry.QualityValue;
            AssociationInstanceId = entry.AssociationInstanceId;
            AssociationDefinitionId = entry.AssociationDefinition.Id.GetValueOrThrow();
        }
    }
}
