/*
 * Read-only creation time and creation user id, both of which may be null.
 */
using System;

namespace CalreVik.BLL.Core.Entities.Abstractions
{
    public interface ICreationTracking
    {
        DateTime? CreationTime { get; }

        long? CreationUserId { get; }
    }
}
