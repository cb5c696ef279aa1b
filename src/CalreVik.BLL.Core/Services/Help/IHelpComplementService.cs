/*
 * Declares the operations on HelpComplement entities, with a forceReload flag on GetById. It also
 * finds the complement tied to a Help by that help's id.
 */
using CalreVik.BLL.Core.Entities.Help;

namespace CalreVik.BLL.Core.Services.Help;
public interface IHelpComplementService
{
    IEnumerable<HelpComplement> GetAll();
    HelpComplement? GetById(long id, bool allowNonExisting = false, bool forceReload = false);
    void ClearCache();
    void Save(HelpComplement helpComplement);
    void SaveList(IList<HelpComplement> helpComplements);
    void DeletePhysical(HelpComplement helpComplement);
    void DeleteListPhysical(IList<HelpComplement> helpComplements);
    /// <summary>
    /// Returns at most one complement for a help id, or null when there is none.
    /// </summary>
    HelpComplement? GetByHelpId(long helpId);
}
