/*
 * Logical deletion contract: marking with optional user and deletion ids, plus deletion time,
 * deleting user and two state flags.
 */
using System;

namespace CalreVik.BLL.Core.Entities.Abstractions
{
    public interface ILogicalDelete
    {
        DateTime? DeleteTime { get; }
        long? DeleteUserId { get; }
        void MarkForDeletion(long? deleteUserId = null, long? deletionId = null);
        bool IsDeleted { get; }
        bool DeleteAtNextSave { get; }
    }

}
