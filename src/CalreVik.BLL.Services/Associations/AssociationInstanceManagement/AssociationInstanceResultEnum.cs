/*
 * Lists the outcomes of adding, updating, deleting and restoring association instances. Each
 * member carries a LocalizedDescription under the group
 * "UI.AdvancedModule.AssociationInstanceAction" whose key matches the outcome.
 */
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Associations.AssociationInstanceManagement
{
    public enum AssociationInstanceResultEnum
    {
        [LocalizedDescription("UI.AdvancedModule.AssociationInstanceAction", "addSuccess")]
        AddSuccess,

        [LocalizedDescription("UI.AdvancedModule.AssociationInstanceAction", "addError")]
        AddError,

        /// <summary>
        /// Besides AddError, an add can report missing mandatory fields, metadata type rights,
        /// domain group access, an existing association or multiple parents.
        /// </summary>
        [LocalizedDescription("UI.AdvancedModule.AssociationInstanceAction", "addMandatoryFieldsError")]
        AddMandatoryFieldsError,

        [LocalizedDescription("UI.AdvancedModule.AssociationInstanceAction", "metadataTypeRightError")]
        MetadataTypeRightError,

        [LocalizedDescription("UI.AdvancedModule.AssociationInstanceAction", "domainGroupAccessError")]
        DomainGroupAccessError,

        [LocalizedDescription("UI.AdvancedModule.AssociationInstanceAction", "updateSuccess")]
        UpdateSuccess,

        [LocalizedDescription("UI.AdvancedModule.AssociationInstanceAction", "updateError")]
        UpdateError,

        [LocalizedDescription("UI.AdvancedModule.AssociationInstanceAction", "deleteSuccess")]
        DeleteSuccess,

        [LocalizedDescription("UI.AdvancedModule.AssociationInstanceAction", "deleteError")]
        DeleteError,

        [LocalizedDescription("UI.AdvancedModule.AssociationInstanceAction", "alreadyExist")]
        AlreadyExist,

        [LocalizedDescription("UI.AdvancedModule.AssociationInstanceAction", "addErrorMultipleParent")]
        AddErrorMultipleParent,

        /// <summary>
        /// Restore outcomes pair with RestoreAssociationsForMetadataInstances, which returns a list
        /// of results.
        /// </summary>
        [LocalizedDescription("UI.AdvancedModule.AssociationInstanceAction", "restoreSuccess")]
        RestoreSuccess,

        [LocalizedDescription("UI.AdvancedModule.AssociationInstanceAction", "restoreError")]
        RestoreError
    }
}
