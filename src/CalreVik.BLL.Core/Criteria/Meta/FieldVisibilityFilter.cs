using System;

namespace CalreVik.BLL.Core.Criteria.Meta
{
    [Flags]
    public enum FieldVisibilityFilter
    {
        ShowAll = 1,
        ShowOnlyVisible = 1 << 1,
        ShowOnlyPartOfCompositeKey = 1 << 2,
        ShowOnlyVisibleInList = 1 << 3,
        ShowOnlyNotDeleted = 1 << 4,
        /// <summary>
        /// A separate bit, distinct from ShowAll and ShowOnlyNotDeleted.
        /// </summary>
        AvoidReferenceField = 1 << 5
    }
}
