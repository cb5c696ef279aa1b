using System;

namespace CalreVik.BLL.Core.Collections.Fields
{
    [Flags]
    public enum FieldValuesFilterEnum
    {
        /// <summary>
        /// All is 0, so HasFlag(All) is always true. Test for it with equality instead.
        /// </summary>
        All = 0,
        OnlyActive = 1,
        OnlyDeleted = 2,
        OnlyInDB = 4,
        OnlyAddedAndModified = 8,
        OnlyModified = 16,
        /// <summary>
        /// Values of fields that can be edited.
        /// </summary>
        NotReadOnly = 32,
        /// <summary>
        /// Values that hold some text.
        /// </summary>
        NotEmpty = 64
    }
}
