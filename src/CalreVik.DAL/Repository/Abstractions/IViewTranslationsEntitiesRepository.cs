using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions
{
    /// <summary>
    /// Read-only contract over the View_TranslationsEntities view.
    /// </summary>
    public interface IViewTranslationsEntitiesRepository : IReadDataRepository<View_TranslationsEntities>
    {
    }
}
