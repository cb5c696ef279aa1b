using System;

namespace CalreVik.Framework.DAL.Types
{
    /// <summary>
    /// Entity deleted logically: the row stays and DeleteTime / DeleteUserId are set.
    /// </summary>
    public interface ILogicalDeleteEntity
    {
        DateTime? DeleteTime { get; }

        long? DeleteUserId { get; }
    }
}
