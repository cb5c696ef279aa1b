/*
 * Result codes for field category operations: adding, updating, single and multiple deletion, and
 * reordering, plus generic error and refusal cases such as AlreadyExist, NonUpdatable and
 * NonDeletable. Each member has a LocalizedDescription giving the
 * Enum.FieldCategoryManagementResult group and a key, so its message can be shown in the user's
 * language. The values are implicit and count up from 0 in declaration order.
 */
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Meta.FieldCategories
{
    public enum FieldCategoryManagementResultEnum
    {
        [LocalizedDescription("Enum.FieldCategoryManagementResult", "addSuccess")]
        AddSuccess,

        [LocalizedDescription("Enum.FieldCategoryManagementResult", "alreadyExist")]
        AlreadyExist,

        [LocalizedDescription("Enum.FieldCategoryManagementResult", "addError")]
        AddError,

        [LocalizedDescription("Enum.FieldCategoryManagementResult", "updateSuccess")]
        UpdateSuccess,

        [LocalizedDescription("Enum.FieldCategoryManagementResult", "updateError")]
        UpdateError,

        [LocalizedDescription("Enum.FieldCategoryManagementResult", "nonUpdatable")]
        NonUpdatable,

        [LocalizedDescription("Enum.FieldCategoryManagementResult", "deleteSuccess")]
        DeleteSuccess,

        [LocalizedDescription("Enum.FieldCategoryManagementResult", "multipleDeleteSuccess")]
        MultipleDeleteSuccess,

        [LocalizedDescription("Enum.FieldCategoryManagementResult", "deleteError")]
        DeleteError,

        [LocalizedDescription("Enum.FieldCategoryManagementResult", "multipleDeleteError")]
        MultipleDeleteError,

        [LocalizedDescription("Enum.FieldCategoryManagementResult", "nonDeletable")]
        NonDeletable,

        [LocalizedDescription("Enum.FieldCategoryManagementResult", "error")]
        Error,

        /// <summary>
        /// By implicit numbering, ReorderSuccess is 12 and ReorderError is 13. Inserting a member
        /// above them shifts these numbers, so any saved numeric value would then map to a
        /// different member.
        /// </summary>
        [LocalizedDescription("Enum.FieldCategoryManagementResult", "reorderSuccess")]
        ReorderSuccess,
       [LocalizedDescription("Enum.FieldCategoryManagementResult", "reorderError")]
        ReorderError
    }
}
