using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository;

/// <summary>
/// HelpRecord EF repository.
/// </summary>
public class HelpRecordRepository(CalreVikContextProvider contextProvider)
    : CreateUpdateRepositoryBase<CalreVik7Entities, HelpRecord>(contextProvider),
        IHelpRecordRepository
{
    public HelpRecord GetById(long id) => GetFirst(e => e.HelpId == id);

    /// <summary>
    /// A null name matches only a null column, so a screen without area is found with a null area.
    /// </summary>
    public HelpRecord GetByControllerActionAndArea(string controllerName, string actionName, string areaName) =>
        GetFirst(e => e.Controller == controllerName && e.Action == actionName && e.Area == areaName);
}
