/*
 * Result codes for field operations: add, update and delete outcomes, undeletable fields,
 * predefined-list requirements and a mandatory composite key. Each member's LocalizedDescription
 * points into the Enum.FieldManagementResult group. Many keys differ from the member names, so
 * search by key when changing message text.
 */
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Meta.Fields
{
    public enum FieldManagementResultEnum
    {
        [LocalizedDescription("Enum.FieldManagementResult", "addSuccess")]
        AddSuccess,
        [LocalizedDescription("Enum.FieldManagementResult", "messageFieldAlreadyExists")]
        AlreadyExist,
        [LocalizedDescription("Enum.FieldManagementResult", "messageAddFieldError")]
        AddError,
        [LocalizedDescription("Enum.FieldManagementResult", "messageUpdateSuccess")]
        UpdateSuccess,
        [LocalizedDescription("Enum.FieldManagementResult", "updateError")] 
        UpdateError,
        [LocalizedDescription("Enum.FieldManagementResult", "messageDeleteFieldSuccess")]
        DeleteSuccess,
        [LocalizedDescription("Enum.FieldManagementResult", "messageDeleteFieldError")]
        DeleteError,
        [LocalizedDescription("Enum.FieldManagementResult", "messageFieldUndeletable")]
        UndeletableField,
        /// <summary>
        /// The member name does not match its key, messageMissingSelectedPredefinedList, so look up
        /// this case's text by the key.
        /// </summary>
        [LocalizedDescription("Enum.FieldManagementResult", "messageMissingSelectedPredefinedList")]
        AnyPredefinedListSelect,
        [LocalizedDescription("Enum.FieldManagementResult", "messageNeedPredefinedListWithDefaultValue")]
        NeedPredefinedListWithDefaultValue,
        /// <summary>
        /// CompositeKeyMandatory is last, with implicit value 10; adding new members after it
        /// leaves the existing values unchanged.
        /// </summary>
        [LocalizedDescription("Enum.FieldManagementResult", "compositeKeyMandatory")]
        CompositeKeyMandatory

    }
}
