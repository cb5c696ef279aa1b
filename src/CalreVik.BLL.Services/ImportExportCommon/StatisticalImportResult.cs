using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Scheduling.Management;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService;
using CalreVik.Framework.FileSystem.FileImport.Statistical;

namespace CalreVik.BLL.Services.ImportExportCommon
{
    /// <summary>
    /// Metadata on the import process
    /// </summary>
    public class StatisticalImportResult : StatisticalImport
    {
        /// <summary>
        /// Every collection is created here because the get-only properties cannot be assigned
        /// anywhere else; importers only add to them.
        /// </summary>
        public StatisticalImportResult()
        {
            // Successes are split into added, updated and unchanged sets for metadata and for
            // associations, so one instance should appear in only one of them.
            AddSuccessMetadataInstance = new List<MetadataInstance>();
            UpdateSuccessMetadataInstance = new List<MetadataInstance>();
            AddSuccessAssociationInstance = new List<AssociationInstance>();
            UpdateSuccessAssociationInstance = new List<AssociationInstance>();
            NotChangeMetadata = new List<MetadataInstance>();
            NotChangeAssociation = new List<AssociationInstance>();
            // Errors, warnings and information are held per object kind and again in
            // WarningMessages, ErrorMessages and InformationMessages for the whole run; nothing
            // here copies one into the other, so the code that fills them keeps them consistent.
            ErrorAssociation = new List<ScheduleExecutionResultBase>();
            // Some result lists have private setters and others are get-only, but none can be
            // replaced from outside this class, so references read once stay valid for the run.
            ErrorMetadataInstance = new List<ScheduleExecutionResultBase>();
            WarningMetadata = new List<ScheduleExecutionResultBase>();
            WarningAssociation = new List<ScheduleExecutionResultBase>();
            InformationMetadata = new List<ScheduleExecutionResultBase>();
            InformationAssociation = new List<ScheduleExecutionResultBase>();
            // Each list starts empty, so a run with no outcomes reports zero counts rather than
            // failing on a null list.
            WarningMessages = new List<ScheduleExecutionResultBase>();
            ErrorMessages = new List<ScheduleExecutionResultBase>();
            InformationMessages = new List<ScheduleExecutionResultBase>();
        }

        /// <summary>
        /// List of successfully added metadata instances.
        /// </summary>
        public List<MetadataInstance> AddSuccessMetadataInstance { get; }

        /// <summary>
        /// List of instances which could not be created because of an error
        /// </summary>
        public List<ScheduleExecutionResultBase> ErrorMetadataInstance { get; private set; }

        /// <summary>
        /// List of instance for whom a warning was raised upon creation but the instance was still created
        /// </summary>
        public List<ScheduleExecutionResultBase> WarningMetadata { get; private set; }

        /// <summary>
        /// List of instance for whom an important information warning was raised upon creation but the instance was still created
        /// </summary>
        public List<ScheduleExecutionResultBase> InformationMetadata { get; private set; }

        /// <summary>
        /// List of successfully added association instances.
        /// </summary>
        public List<AssociationInstance> AddSuccessAssociationInstance { get; }

        /// <summary>
        /// List of successfully updated metadata instances.
        /// </summary>
        public List<MetadataInstance> UpdateSuccessMetadataInstance { get; }

        /// <summary>
        /// List of instances which had no modification and therefore could not be updated
        /// </summary>
        public List<MetadataInstance> NotChangeMetadata { get; }

        /// <summary>
        /// List of instance for whom a warning was raised upon creation but the instance was still created
        /// </summary>
        public List<ScheduleExecutionResultBase> WarningAssociation { get; private set; }

        /// <summary>
        /// List of instance for whom an important information warning was raised upon creation but the instance was still created
        /// </summary>
        public List<ScheduleExecutionResultBase> InformationAssociation { get; private set; }

        /// <summary>
        /// List of successfully updated association instances.
        /// </summary>
        public List<AssociationInstance> UpdateSuccessAssociationInstance { get; }

        /// <summary>
        /// List of instances which had no modification and therefore could not be updated
        /// </summary>
        public List<AssociationInstance> NotChangeAssociation { get; }

        /// <summary>
        /// List of instance which could not be created because of an error
        /// </summary>
        public List<ScheduleExecutionResultBase> ErrorAssociation { get; }

        /// <summary>
        /// List of all warnings raised during process
        /// </summary>
        public List<ScheduleExecutionResultBase> WarningMessages { get; }

        /// <summary>
        /// List of all errors raised during process
        /// </summary>
        public List<ScheduleExecutionResultBase> ErrorMessages { get; }

        /// <summary>
        /// List of all information warning raised during process
        /// </summary>
        public List<ScheduleExecutionResultBase> InformationMessages { get; }
    }
}
