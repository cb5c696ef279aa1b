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
        /// 17 is ShowAll | ShowOnlyNotDeleted (1 + 16), a combination and not a separate bit.
        /// </summary>
        AvoidReferenceField = 17
    }
}
