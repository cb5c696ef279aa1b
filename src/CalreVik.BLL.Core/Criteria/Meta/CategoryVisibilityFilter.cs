/*
 * Bit flags meant to be combined with |. ShowAll is bit 1 rather than 0, so it is a flag like the
 * others.
 */
using System;

namespace CalreVik.BLL.Core.Criteria.Meta
{
    [Flags]
    public enum CategoryVisibilityFilter
    {
        ShowAll = 1,
        ShowOnlyVisible = 1 << 1,
        ShowOnlyWithContent = 1 << 2,
        ShowOnlyNotDeleted = 1 << 3,
        HideInternal = 1 << 4
    }
}
