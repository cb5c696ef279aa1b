/*
 * Models one row of the data quality grid. Load builds the nested control and metadata models from
 * a DataQualityEntry and copies its quality value and association keys. The row Id comes from the
 * caller's generatedId rather than from the entry.
 */
using System.ComponentModel.DataAnnotations;
using CalreVik.BLL.Services.DataQuality;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.Organization.Models.DataQualityManagement;

public class DataQualityManagementGridViewModel
{
    public long Id { get; set; }

    public long? AssociationInstanceId { get; set; }

    public long AssociationDefinitionId { get; set; }

    public DataQualityControlViewModel? Control { get; set; }

    public DataQualityMetadataViewModel? Metadata { get; set; }

    /// <summary>
    /// This is the only property with an editing attribute. It is limited to 0–100 by the Range
    /// attribute.
    /// </summary>
    [DataType("Double")]
    [Range(0, 100)]
    [Editable(true)]
    public double? QualityValue { get; set; }

    public void Load(DataQualityEntry entry, long generatedId)
    {
        Control = new DataQualityControlViewModel();
        Metadata = new DataQualityMetadataViewModel();
        
        Control.Load(entry.Control);
        Metadata.Load(entry.ObservedMetadata);
        
        Id = generatedId;

        QualityValue = entry.QualityValue;

        AssociationInstanceId = entry.AssociationInstanceId;
        AssociationDefinitionId = entry.AssociationDefinition.Id.GetValueOrThrow();
    }
}
