/*
 * Converts between rows of the View_TranslationsEntities view and ViewTranslationEntities objects
 * in both directions. Map and ReverseMap create a new object and delegate to MapToInstance or
 * ReverseMapToInstance, which copy the same seven fields. The instance methods rename RowID to Id
 * and the underscored language columns to LanguageName and LanguageOrder.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL;

/// <summary>
/// Mapper for <see cref="ViewTranslationEntities"/>.
/// </summary>
public class ViewTranslationsEntitiesDALToBLLMapper : BaseMapper<View_TranslationsEntities, ViewTranslationEntities>
{
    /// <inheritdoc />
    public override ViewTranslationEntities Map(View_TranslationsEntities source)
    {
        // Map returns a new instance on every call; MapToInstance fills an existing one.
        var instance = new ViewTranslationEntities();
        MapToInstance(source, instance);
        return instance;
    }

    /// <inheritdoc />
    public override View_TranslationsEntities ReverseMap(ViewTranslationEntities source)
    {
        View_TranslationsEntities target = new View_TranslationsEntities();
        ReverseMapToInstance(source, target);
        return target;
    }

    /// <inheritdoc />
    public override void MapToInstance(View_TranslationsEntities source, ViewTranslationEntities target)
    {
        target.Id = source.RowID;
        target.TranslationGroupKey = source.TranslationGroupKey;
        target.ElementId = source.ElementId;
        target.TranslationPath = source.TranslationPath;
        target.MainLabel = source.MainLabel;
        target.LanguageName = source.Language_name;
        target.LanguageOrder = source.Language_order;
    }

    /// <inheritdoc />
    public override void ReverseMapToInstance(ViewTranslationEntities source, View_TranslationsEntities target)
    {
        // RowID is left at its default when the object has no Id.
        if (source.Id.HasValue)
        {
            target.RowID = source.Id.Value;
        }

        target.TranslationGroupKey = source.TranslationGroupKey;
        target.ElementId = source.ElementId;
        target.TranslationPath = source.TranslationPath;
        target.MainLabel = source.MainLabel;
        // The language fields are the only ones whose names differ between the two types, so
        // renaming a column touches both methods.
        target.Language_name = source.LanguageName;
        target.Language_order = source.LanguageOrder;
    }
}
