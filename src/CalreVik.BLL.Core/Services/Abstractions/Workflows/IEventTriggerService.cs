/*
 * Declares a contract over EventTrigger entities. It inherits read and parameter-element members
 * and IFindExisting, then adds save, delete and cache clearing, plus lookups that tie triggers to
 * operations and creation origins.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Workflows
{
    public interface IEventTriggerService : IParameterElementService<EventTrigger>, IDataReadService<EventTrigger>, IFindExisting
    {
        void ClearCache();
        void Save(CalreVik.BLL.Core.Entities.Workflows.EventTrigger eventTrigger);
        void SaveList(IList<CalreVik.BLL.Core.Entities.Workflows.EventTrigger> eventTriggers);
        void DeletePhysical(CalreVik.BLL.Core.Entities.Workflows.EventTrigger eventTrigger);
        void DeletePhysical(long eventTriggerId);
        void DeleteListPhysical(IList<CalreVik.BLL.Core.Entities.Workflows.EventTrigger> eventTriggers);
        /// <summary>
        /// One overload identifies the operation and creation origin pair by numeric ids, the other
        /// by string keys; both return a single EventTrigger.
        /// </summary>
        EventTrigger GetByOperationCreationOrigin(long operationId, long creationOriginId);
        EventTrigger GetByOperationCreationOrigin(string operationKey, string creationOriginKey);
        IEnumerable<EventTrigger> GetByOperation(string operationKey);
        bool IsOperationOfEventTrigger(string operationKey, long eventTriggerId);
        /// <summary>
        /// The plural check tests a list of trigger ids against one operation key, mirroring the
        /// single-id check above.
        /// </summary>
        bool IsOperationOfEventTriggers(string operationKey, IList<long> eventTriggerIds);
        List<EventTrigger> GetByIds(List<long> ids);
    }
}
