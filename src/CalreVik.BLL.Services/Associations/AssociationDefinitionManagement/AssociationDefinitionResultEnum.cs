/*
 * Lists the outcomes of saving, deleting, undeleting and hiding association definitions, for
 * single definitions and for lists. Most members carry a LocalizedDescription under the group
 * "UI.Administration.AssociationDefinitionAction" with a message key.
 */
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Associations.AssociationDefinitionManagement
{
    public enum AssociationDefinitionResultEnum
    {
        [LocalizedDescription("UI.Administration.AssociationDefinitionAction", "messageAddAssoDefSuccess")]
        AddSuccess,
        [LocalizedDescription("UI.Administration.AssociationDefinitionAction", "messageUpdateAssoDefSuccess")]
        UpdateSuccess,
        /// <summary>
        /// UnDeleteSuccess has no LocalizedDescription attribute, unlike every other member.
        /// </summary>
        UnDeleteSuccess,
        [LocalizedDescription("UI.Administration.AssociationDefinitionAction", "messageErrorAssoDefSave")]
        Error,
        /// <summary>
        /// IsDeleted and IsHidden have an empty resource key, so no specific message key applies to
        /// them.
        /// </summary>
        [LocalizedDescription("UI.Administration.AssociationDefinitionAction", "")]
        IsDeleted,
        [LocalizedDescription("UI.Administration.AssociationDefinitionAction", "deleteAssociationSuccessMessage")]
        DeleteSuccess,
        [LocalizedDescription("UI.Administration.AssociationDefinitionAction", "undeletableAssociationErrorMessage")]
        Undeletable,
        [LocalizedDescription("UI.Administration.AssociationDefinitionAction", "deleteAssociationErrorMessage")]
        DeleteError,
        /// <summary>
        /// The Multiple members report outcomes of list operations; the plain Delete and Hide
        /// members report outcomes for a single definition.
        /// </summary>
        [LocalizedDescription("UI.Administration.AssociationDefinitionAction", "deleteMultipleAssociationsSuccessMessage")]
        DeleteSuccessMultiple,
        [LocalizedDescription("UI.Administration.AssociationDefinitionAction", "deletesMultipleAssociationsErrorMessage")]
        DeleteErrorMultiple,
        [LocalizedDescription("UI.Administration.AssociationDefinitionAction", "hideMultipleAssociationsErrorMessage")]
        HideErrorMultiple,
        [LocalizedDescription("UI.Administration.AssociationDefinitionAction", "hideMultipleAssociationsSuccessMessage")]
        HideSuccessMultiple,
        [LocalizedDescription("UI.Administration.AssociationDefinitionAction", "hideAssociationErrorMessage")]
        HideError,
        [LocalizedDescription("UI.Administration.AssociationDefinitionAction", "hideAssociationSuccessMessage")]
        HideSuccess,
        [LocalizedDescription("UI.Administration.AssociationDefinitionAction", "")]
        IsHidden
    }
}
