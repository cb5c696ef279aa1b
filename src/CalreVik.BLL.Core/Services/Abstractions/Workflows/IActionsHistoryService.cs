/*
 * Declares a contract over ActionsHistory entities: list all, fetch by id with allowNonExisting
 * defaulting to true, save one or many, and delete physically by entity, id or list.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Workflows
{
    public interface IActionsHistoryService
    {
        IEnumerable<ActionsHistory> GetAll();
        ActionsHistory GetById(long id, bool allowNonExisting = true);
        void Save(ActionsHistory actionsHistory);
        void SaveList(IList<ActionsHistory> actionsHistorys);
        void DeletePhysical(ActionsHistory actionsHistory);
        void DeletePhysical(long actionsHistoryId);
        void DeleteListPhysical(IList<ActionsHistory> actionsHistorys);
    }
}
