/*
 * Declares a contract over Workflow entities. It combines IFindExisting and the generic read
 * interface with save, physical delete, name and operation lookups, a variant that skips disabled
 * workflows, cache clearing, and a label check that includes deleted entries.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Workflows
{
    public interface IWorkflowService : IFindExisting, IDataReadService<Workflow>
    {
        void Save(Workflow workflow);
        void SaveList(IList<Workflow> workflows);
        void DeletePhysical(Workflow workflow);
        void DeletePhysical(long workflowId);
        void DeleteListPhysical(IList<Workflow> workflows);
        Workflow GetByName(string elementName, bool withDeleted = false);
        /// <summary>
        /// The new modifier hides the inherited GetById so this version can add the
        /// withRelatedEntities flag. Callers holding only an IDataReadService&lt;Workflow&gt;
        /// reference reach the inherited member instead.
        /// </summary>
        new Workflow GetById(long id, bool allowNonExisting = false, bool forceReload = false, bool withRelatedEntities = false);
        IEnumerable<Workflow> GetAllWithoutDisabled();
        IEnumerable<Workflow> GetByOperation(string operationKey, bool includeDisabled = false);

        void ClearCache();
        bool ExistsWithDeleted(string label, long? currentId);
    }
}
