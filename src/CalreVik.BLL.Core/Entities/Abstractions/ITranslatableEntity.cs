/*
 * An identifiable entity with a translation group key and a label for an optional target language.
 */
using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.BLL.Core.Entities.Abstractions
{
    public interface ITranslatableEntity : IIdentifiable
    {
        string TranslationGroupKey { get; }

        string GetLabel(ILanguage targetLanguage = null);
    }
}
