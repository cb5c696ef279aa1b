using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.BLL.Core.Services.Globalization.Abstractions;
/// <summary>
/// Read-only access to ViewTranslationUI records through a single full listing.
/// </summary>
public interface IViewTranslationUIService
{
    IEnumerable<ViewTranslationUI> GetAll();
}
