using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.BLL.Core.Services.Globalization.Abstractions;
/// <summary>
/// Read-only access to ViewTranslationEntities records; only a full listing is declared.
/// </summary>
public interface IViewTranslationEntitiesService
{
    IEnumerable<ViewTranslationEntities> GetAll();
}
