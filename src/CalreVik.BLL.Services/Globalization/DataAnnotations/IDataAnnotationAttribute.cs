/*
 * Exposes a settable IUITranslationProvider, so a provider can be assigned to an implementing type
 * after construction.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

namespace CalreVik.BLL.Services.Globalization.DataAnnotations
{
    public interface IDataAnnotationAttribute
    {
        IUITranslationProvider TranslationProvider { get; set; }
    }
}
