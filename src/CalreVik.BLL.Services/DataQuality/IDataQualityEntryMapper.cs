/*
 * Declares conversions between data quality entries, thresholds and association instances in both
 * directions, plus a threshold lookup from a control and an information metadata instance.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.DataQuality.Threshold;

namespace CalreVik.BLL.Services.DataQuality;

public interface IDataQualityEntryMapper
{
    /// <summary>
    /// Returns nothing and takes the association definition separately from the load calls.
    /// </summary>
    void InitializeDefinition(AssociationDefinition associationDefinition);
    DataQualityEntry LoadQualityEntry(DataQualityAssociationInstance qualityAssociation);
    DataQualityThresholdEntry LoadQualityThresholdFromAssociation(AssociationInstance associationInstance);
    AssociationInstance LoadAssociationInstance(DataQualityEntry dataQualityEntry);
    
    DataQualityThresholdEntry LoadQualityThreshold(MetadataInstance control, MetadataInstance information);
}
