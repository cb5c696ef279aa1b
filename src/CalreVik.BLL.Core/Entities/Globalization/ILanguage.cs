/*
 * Language contract with English and native names, LCID, ISO name, picture key, optional display
 * order, and default and visibility flags. GetAsCultureInfo returns the language as a .NET
 * CultureInfo.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using System.Globalization;

namespace CalreVik.BLL.Core.Entities.Globalization
{
    public interface ILanguage : IIdentifiable, ITranslatableEntity
    {
        string EnglishName { get; }

        string NativeName { get; }

        int LCID { get; }

        string ISOName { get; }

        string PictureKey { get; }

        int? DisplayOrder { get; }

        bool IsDefault { get; }

        bool IsVisible { get; }

        CultureInfo GetAsCultureInfo();
    }
}
