/*
 * Converts between rows of the View_TranslationsUI view and ViewTranslationUI objects in both
 * directions, with Map and ReverseMap creating a new object and delegating to the matching
 * instance method. The fields match those of the entity translation view, except that the element
 * is keyed by ElementStringKey instead of ElementId, and DataAnnotationParameters and TagHelper
 * are carried as well.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL;

/// <summary>
/// Mapper for <see cref="ViewTranslationUI"/>.
/// </summary>
public class ViewTranslationsUIDALToBLLMapper : BaseMapper<View_TranslationsUI, ViewTranslationUI>
{
    /// <inheritdoc />
    public override ViewTranslationUI Map(View_TranslationsUI source)
    {
        var instance = new ViewTranslationUI();
        MapToInstance(source, instance);
        return instance;
    }

    /// <inheritdoc />
    public override View_TranslationsUI ReverseMap(ViewTranslationUI source)
    {
        View_TranslationsUI target = new View_TranslationsUI();
        ReverseMapToInstance(source, target);
        return target;
    }

    /// <inheritdoc />
    public override void MapToInstance(View_TranslationsUI source, ViewTranslationUI target)
    {
        target.Id = source.RowID;
        target.TranslationGroupKey = source.TranslationGroupKey;
        target.ElementStringKey = source.ElementStringKey;
        target.TranslationPath = source.TranslationPath;
        target.MainLabel = source.MainLabel;
        target.LanguageName = source.Language_name;
        target.LanguageOrder = source.Language_order;
        // DataAnnotationParameters and TagHelper are copied unchanged in both directions.
        target.DataAnnotationParameters = source.DataAnnotationParameters;
        target.TagHelper = source.TagHelper;
    }

    /// <inheritdoc />
    public override void ReverseMapToInstance(ViewTranslationUI source, View_TranslationsUI target)
    {
        // Without an Id, the record's RowID stays at its default.
        if (source.Id.HasValue)
        {
            target.RowID = source.Id.Value;
        }

        target.TranslationGroupKey = source.TranslationGroupKey;
        target.ElementStringKey = source.ElementStringKey;
        target.TranslationPath = source.TranslationPath;
        target.MainLabel = source.MainLabel;
        // The underscored view columns map to LanguageName and LanguageOrder here and in
        // MapToInstance, so the two methods must change together.
        target.Language_name = source.LanguageName;
        target.Language_order = source.LanguageOrder;
        target.DataAnnotationParameters = source.DataAnnotationParameters;
        target.TagHelper = source.TagHelper;
    }
}
