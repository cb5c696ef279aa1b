/*
 * Declares the operations on Help entities, written with their full namespace path. It also finds
 * the help page for a route from its controller, action and area labels.
 */
namespace CalreVik.BLL.Core.Services.Help;
public interface IHelpService
{
    IEnumerable<BLL.Core.Entities.Help.Help> GetAll();
    BLL.Core.Entities.Help.Help? GetById(long id, bool allowNonExisting = false, bool forceReload = false);
    void ClearCache();
    void Save(BLL.Core.Entities.Help.Help help);
    void SaveList(IList<BLL.Core.Entities.Help.Help> helps);
    void DeletePhysical(BLL.Core.Entities.Help.Help help);
    void DeleteListPhysical(IList<BLL.Core.Entities.Help.Help> helps);
    /// <summary>
    /// The arguments go in the order controller, action, area; null means no help matches that
    /// combination.
    /// </summary>
    BLL.Core.Entities.Help.Help? GetByRouteLabels(string controllerLabel, string actionLabel, string areaLabel);
}
