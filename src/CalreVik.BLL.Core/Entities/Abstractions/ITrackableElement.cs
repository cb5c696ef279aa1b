/*
 * Adds creation and update time and user to logical deletion. ManageTrackingProperties takes the
 * acting user id, which may be null.
 */
using System;

namespace CalreVik.BLL.Core.Entities.Abstractions
{
    public interface ITrackableElement : ILogicalDelete
    {
        DateTime? CreationTime { get; }

        long? CreationUserId { get; }

        DateTime? UpdateTime { get; }

        long? UpdateUserId { get; }

        void ManageTrackingProperties(long? userId);
    }
}
