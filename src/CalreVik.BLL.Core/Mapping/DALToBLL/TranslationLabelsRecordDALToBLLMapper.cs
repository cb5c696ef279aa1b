/*
 * Converts translation label records into TranslationLabel entities and back. Reading resolves the
 * stored item id into a TranslationItem through the item service and builds the label around the
 * language service. Writing flattens the item to its id and requires both that id and the language
 * id. The five text fields pass through as they are in both directions.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Mapper for DAL -> BLL conversion of <see cref="TranslationLabelsRecord"/>
    /// </summary>
    public class TranslationLabelsRecordDALToBLLMapper : BaseMapper<TranslationLabelsRecord, TranslationLabel>
    {
        /// <summary>
        /// Used only when reading, to turn TranslationItemId into a full item.
        /// </summary>
        private readonly ITranslationItemService _translationItemService;
        /// <summary>
        /// Only passed to each new TranslationLabel; the mapper itself never calls it.
        /// </summary>
        private readonly ILanguageService _languageService;

        public TranslationLabelsRecordDALToBLLMapper(ITranslationItemService translationItemService, ILanguageService languageService)
        {
            _translationItemService = translationItemService;
            _languageService = languageService;
        }

        /// <inheritdoc/>
        public override TranslationLabel Map(TranslationLabelsRecord source)
        {
            // The language service goes into the constructor, and the record's fields are copied
            // into the new label afterwards.
            var target = new TranslationLabel(_languageService);
            MapToInstance(source, target);
            return target;
        }

        /// <inheritdoc/>
        public override TranslationLabelsRecord ReverseMap(TranslationLabel source)
        {
            var target = new TranslationLabelsRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        /// <inheritdoc/>
        public override void MapToInstance(TranslationLabelsRecord source, TranslationLabel target)
        {
            target.Id = source.TranslationLabelId;
            // One item lookup per label, with the false flag forwarded unchanged.
            target.TranslationItem = _translationItemService.GetById(source.TranslationItemId, false);
            target.LanguageId = source.LanguageId;
            target.MainLabel = source.MainLabel;
            target.LongLabel = source.LongLabel;
            target.Tooltip = source.Tooltip;
            target.Description = source.Description;
            target.Abbreviation = source.Abbreviation;
        }

        /// <inheritdoc/>
        public override void ReverseMapToInstance(TranslationLabel source, TranslationLabelsRecord target)
        {
            if (source.Id.HasValue)
            {
                target.TranslationLabelId = source.Id.Value;
            }

            // TranslationItem is dereferenced without a null check, and its Id goes through
            // GetValueOrThrow, so the label's item must already be saved.
            target.TranslationItemId = source.TranslationItem.Id.GetValueOrThrow();
            // The label's LanguageId is nullable, but the record needs a value, so a label with no
            // language stops here with this message.
            target.LanguageId = source.LanguageId.GetValueOrThrow("Language is mandatory");
            target.MainLabel = source.MainLabel;
            target.LongLabel = source.LongLabel;
            target.Tooltip = source.Tooltip;
            target.Description = source.Description;
            target.Abbreviation = source.Abbreviation;
        }
    }
}
