/*
 * Combines identity, validation, translation, display order and internal fields. It adds a
 * description in an optional language and a check by element name.
 */
using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes
{
    public interface IParameterElement : IIdentifiable, IValidatable, ITranslatableEntity, IHaveDisplayOrder, IWithInternalFields
    {
        string GetDescription(ILanguage language = null);

        bool Is(string elementName);
    }
}
