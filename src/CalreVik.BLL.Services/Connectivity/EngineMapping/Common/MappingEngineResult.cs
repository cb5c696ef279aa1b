using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService;
using CalreVik.Framework.CustomType;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Common;

/// <summary>
/// Collects everything that happened during a mapping run: additions, updates, errors, warnings,
/// information, unchanged items and deletions. The warnings from column lookups are added here.
/// </summary>
public class MappingEngineResult
{
    #region contructors
    /// <summary>
    /// Every collection starts empty rather than null, so callers can add to them without checks.
    /// The delete lists are plain lists and are not thread safe, while all the others are
    /// ThreadSafeList.
    /// </summary>
    public MappingEngineResult()
    {
        AddSuccessMetadataInstance = [];
        UpdateSuccessMetadataInstance = [];
        UpdateSuccessMetadataInstanceUid = [];
        ErrorMetadataInstance = [];
        WarningScheduledMetadata = [];
        AddSuccessAssociationInstance = [];
        UpdateSuccessAssociationInstance = [];
        ErrorAssociation = [];
        WarningScheduledAssociation = [];
        NotChangeMetadata = [];
        NotChangeAssociation = [];
        DeleteAssociation = [];
        DeleteMetadataInstance = [];
        WarningMessages = [];
        ErrorMessages = [];
        InformationMessages = [];
        UndeletableMetadataInstance = [];
        UndeletableAssociationInstance = [];
        InformationScheduledMetadata = [];
        InformationScheduledAssociation = [];
    }
    #endregion

    #region properties

    /// <summary>
    /// Add Instances
    /// </summary>
    public ThreadSafeList<MetadataInstance> AddSuccessMetadataInstance { get; set; }

    /// <summary>
    /// Update Instances
    /// </summary>
    public ThreadSafeList<MetadataInstance> UpdateSuccessMetadataInstance { get; set; }

    /// <summary>
    /// Update DateTime only Instances
    /// </summary>
    public ThreadSafeList<MetadataInstance> UpdateSuccessMetadataInstanceUid { get; set; }

    /// <summary>
    /// Undeletable Instances
    /// </summary>
    public ThreadSafeList<MetadataInstance> UndeletableMetadataInstance { get; set; }

    /// <summary>
    /// Error Instances
    /// </summary>
    public ThreadSafeList<ScheduleExecutionResultBase> ErrorMetadataInstance { get; set; }

    /// <summary>
    /// Warning Scheduled Instance
    /// </summary>
    public ThreadSafeList<ScheduleExecutionResultBase> WarningScheduledMetadata { get; set; }

    /// <summary>
    /// Informaion Metadata Instance
    /// </summary>
    public ThreadSafeList<ScheduleExecutionResultBase> InformationScheduledMetadata { get; set; }

    /// <summary>
    /// Other Message Warnning Instance
    /// </summary>
    public ThreadSafeList<ScheduleExecutionResultBase> WarningMessages { get; set; }

    /// <summary>
    /// Other Message Error Instance
    /// </summary>
    public ThreadSafeList<ScheduleExecutionResultBase> ErrorMessages { get; set; }

    /// <summary>
    /// Other Message Information Instance
    /// </summary>
    public ThreadSafeList<ScheduleExecutionResultBase> InformationMessages { get; set; }

    /// <summary>
    /// Error Associations
    /// </summary>
    public ThreadSafeList<ScheduleExecutionResultBase> ErrorAssociation { get; set; }

    #region Association

    /// <summary>
    /// Add Associations
    /// </summary>
    public ThreadSafeList<AssociationInstance> AddSuccessAssociationInstance { get; set; }

    /// <summary>
    /// Undeletable Associations
    /// </summary>
    public ThreadSafeList<AssociationInstance> UndeletableAssociationInstance { get; set; }

    /// <summary>
    /// Update Associations
    /// </summary>
    public ThreadSafeList<AssociationInstance> UpdateSuccessAssociationInstance { get; set; }

    /// <summary>
    /// Warning Scheduled Associations
    /// </summary>
    public ThreadSafeList<ScheduleExecutionResultBase> WarningScheduledAssociation { get; set; }

    /// <summary>
    /// Information Scheduled Association
    /// </summary>
    public ThreadSafeList<ScheduleExecutionResultBase> InformationScheduledAssociation { get; set; }

    #endregion

    #region Not change

    /// <summary>
    /// Not Change Metadata
    /// </summary>
    public ThreadSafeList<MetadataInstance> NotChangeMetadata { get; set; }

    /// <summary>
    /// Not Change Associations
    /// </summary>
    public ThreadSafeList<AssociationInstance> NotChangeAssociation { get; set; }

    #endregion

    #region Delete

    /// <summary>
    /// Delete Associations
    /// </summary>
    public List<string> DeleteAssociation { get; set; }

    /// <summary>
    /// Delete Metadata Instance
    /// </summary>
    public List<string> DeleteMetadataInstance { get; set; }

    #endregion


    #endregion
}
