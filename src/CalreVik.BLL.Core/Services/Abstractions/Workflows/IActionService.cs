/*
 * Declares a contract over workflow Action entities. Reads come from the inherited
 * IDataReadService and IParameterElementService interfaces plus IFindExisting, while this
 * interface adds cache clearing, saving and physical deletion by entity, id or list.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Workflows
{
    public interface IActionService : IParameterElementService<CalreVik.BLL.Core.Entities.Workflows.Action>, IDataReadService<CalreVik.BLL.Core.Entities.Workflows.Action>, IFindExisting
    {
        void ClearCache();
        void Save(CalreVik.BLL.Core.Entities.Workflows.Action action);
        void SaveList(IList<CalreVik.BLL.Core.Entities.Workflows.Action> actions);
        void DeletePhysical(CalreVik.BLL.Core.Entities.Workflows.Action action);
        void DeletePhysical(long actionId);
        void DeleteListPhysical(IList<CalreVik.BLL.Core.Entities.Workflows.Action> actions);
    }
}
