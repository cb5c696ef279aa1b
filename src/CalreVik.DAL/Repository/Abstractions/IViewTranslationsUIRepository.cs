using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;

namespace CalreVik.DAL.Repository.Abstractions
{
    /// <summary>
    /// Read-only contract over the View_TranslationsUI view.
    /// </summary>
    public interface IViewTranslationsUIRepository : IReadDataRepository<View_TranslationsUI>
    {
    }
}
