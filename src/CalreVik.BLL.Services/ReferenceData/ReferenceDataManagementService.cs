/*
 * Switches the "IsReferenceData" marker field on or off for a metadata type or an association
 * definition, leaving field creation and deletion to the fields management service. After a change
 * it can start a background task that asks the uncrossed table update service to refresh its
 * temporary table for the affected field id. Enabling creates the field only when none exists or
 * the found one has a delete time. Disabling searches all fields of the element for a live marker
 * field.
 */
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.DynamicGrid;
using CalreVik.BLL.Services.Meta.Fields;
using CalreVik.Framework.Extensions;
using NLog;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.DynamicGrid;

namespace CalreVik.BLL.Services.ReferenceData
{
    public class ReferenceDataManagementService : IReferenceDataManagementService
    {
        private readonly IFieldService _fieldService;
        private readonly IUncrossedTableUpdateService _uncrossedTableUpdateService;
        private readonly IFieldsManagementService _fieldsManagementService;

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public ReferenceDataManagementService(IFieldService fieldService, IUncrossedTableUpdateService uncrossedTableUpdateService,
            IFieldsManagementService fieldsManagementService)
        {
            _fieldService = fieldService;
            _uncrossedTableUpdateService = uncrossedTableUpdateService;
            _fieldsManagementService = fieldsManagementService;
        }

        /// <summary>
        /// Runs the refresh on a task that is started but not awaited, so the caller returns
        /// without waiting for the refresh to finish.
        /// </summary>
        private void RefreshTemporaryTableAfterFieldCreate(Core.Entities.Meta.Field createField)
        {
            // launch the job to update the grid data for this field
            var tsk = new Task(() =>
            {
                _uncrossedTableUpdateService.RefreshTemporaryTableAfterFieldsCreate(new FieldsChangesParameters
                {
                    FieldIds = new List<long> {
                        createField.Id.GetValueOrThrow("Impossible to retrieve the ID of the created field " + createField.InternalName)
                    },
                });
            });

            tsk.Start();
        }

        /// <summary>
        /// Works like the create case. Inside the task, field.Id.Value throws if the field has no
        /// id.
        /// </summary>
        private void RefreshTemporaryTableAfterFieldValuesDelete(Core.Entities.Meta.Field field)
        {
            var tsk = new Task(() =>
            {
                _uncrossedTableUpdateService.RefreshTemporaryTableAfterFieldsDelete(new FieldsChangesParameters
                {
                    FieldIds = new List<long> { field.Id.Value },
                });
            });

            tsk.Start();
        }

        private void DeleteReferenceDataField(IEnumerable<Core.Entities.Meta.Field> fieldsForMetadataType)
        {
            // Only a field named exactly IsReferenceData and not flagged IsDeleted counts, and the
            // first match is used.
            var existingField = fieldsForMetadataType.FirstOrDefault(f => f.InternalName == "IsReferenceData" && !f.IsDeleted);

            // A field that already carries a delete time is not deleted a second time.
            if (existingField != null && !existingField.DeleteTime.HasValue)
            {
                _fieldsManagementService.FieldDelete(existingField.Id.Value);
            }

            // The refresh runs for any found field with a metadata type id, even when deletion was
            // skipped because DeleteTime was set. A field with no metadata type id, such as one
            // belonging to an association definition, is deleted but not refreshed.
            if (existingField?.MetadataTypeId != null)
            {
                RefreshTemporaryTableAfterFieldValuesDelete(existingField);
            }
        }

        public void EnableReferenceData(Core.Entities.Meta.Abstractions.FieldAssociableElement fieldAssociableElement, 
            bool recomputeReportTable = false)
        {
            var existingField = _fieldService.GetFieldByName("IsReferenceData", fieldAssociableElement);

            // Only one of these two ids can come from ElementType. For any other element type both
            // stay null, so the method logs a warning and returns.
            long? metadataTypeId = fieldAssociableElement.ElementType == FieldAssociableElementTypes.MetadataType
                ? fieldAssociableElement.ElementId : null;

            long? associationDefinitionId = fieldAssociableElement.ElementType == FieldAssociableElementTypes.AssociationDefinition
                ? fieldAssociableElement.ElementId : null;

            if (!metadataTypeId.HasValue && !associationDefinitionId.HasValue)
            {
                Logger.Warn("Reference data are implemented only for metadata types and association definition");
                return;
            }

            // Creation happens only when no usable field exists, so enabling twice does nothing
            // the second time.
            if (existingField == null || existingField.DeleteTime.HasValue)
            {
                _fieldsManagementService.CreateReferenceDataField(fieldAssociableElement);

                // The field is read again after creation so the refresh below gets the stored
                // field with its id.
                existingField = _fieldService.GetFieldByName("IsReferenceData", fieldAssociableElement);

                // Only association-definition fields are refreshed, and only when the caller asks
                // for it. A metadata type field is created without a refresh.
                if (recomputeReportTable)
                { 
                    if (associationDefinitionId.HasValue && existingField != null)
                    {
                        RefreshTemporaryTableAfterFieldCreate(existingField);
                    }
                }
            }
        }

        /// <summary>
        /// Both disable methods differ only in how the candidate fields are fetched before the
        /// shared deletion step.
        /// </summary>
        public void DisableReferenceDataOnMetadataType(Core.Entities.Meta.MetadataType metadataType)
        {
            var fieldsForMetadataType = _fieldService.GetAllForMetadataType(metadataType);
            DeleteReferenceDataField(fieldsForMetadataType);
        }

        public void DisableReferenceDataOnAssociationDefinition(AssociationDefinition associationDefinition)
        {
            var fieldsForAssociationDefinition = _fieldService.GetAllForAssociationDefinition(associationDefinition);
            DeleteReferenceDataField(fieldsForAssociationDefinition);
        }
    }
}
