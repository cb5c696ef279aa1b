/*
 * Converts translation labels between entity and DTO and sits at the outer level of a chain, where
 * label conversion calls the item mapper, which in turn calls the group mapper. The forward
 * direction requires a language id and throws with the message "Language is mandatory" when the
 * entity has none. The reverse direction copies the DTO's language id as it is. The language
 * service is used only to construct the TranslationLabel in ReverseMap. The five text fields, from
 * main label to abbreviation, pass through unchanged.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.DTO;
using CalreVik.Framework;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO
{
    public class TranslationLabelBLLToDTOMapper : BaseMapper<TranslationLabel, TranslationLabelDTO>
    {
        #region Fields

        /// <summary>
        /// Converts the nested item and, through it, the item's group.
        /// </summary>
        readonly TranslationItemBLLToDTOMapper _translationItemBLLToDTOMapper;
        readonly ILanguageService _languageService;

        #endregion

        #region Constructors
        
        public TranslationLabelBLLToDTOMapper(
            TranslationItemBLLToDTOMapper translationItemBLLToDTOMapper, 
            ILanguageService languageService)
        {
            _translationItemBLLToDTOMapper = translationItemBLLToDTOMapper;
            _languageService = languageService;
        }

        #endregion

        #region Methods

        public override TranslationLabelDTO Map(TranslationLabel source)
        {
            TranslationLabelDTO target = new TranslationLabelDTO();
            this.MapToInstance(source, target);
            return target;
        }

        public override TranslationLabel ReverseMap(TranslationLabelDTO source)
        {
            // The label entity is created with the language service, which is why the mapper is
            // built with it.
            TranslationLabel target = new TranslationLabel(_languageService);
            this.ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(TranslationLabel source, TranslationLabelDTO target)
        {
            target.Id = source.Id;
            // Any failure in the nested item or group conversion, such as a group without a
            // translation type, surfaces from this call.
            target.TranslationItem = this._translationItemBLLToDTOMapper.Map(source.TranslationItem);
            target.LanguageId = source.LanguageId.GetValueOrThrow("Language is mandatory");
            target.MainLabel = source.MainLabel;
            target.LongLabel = source.LongLabel;
            target.Tooltip = source.Tooltip;
            target.Description = source.Description;
            target.Abbreviation = source.Abbreviation;
        }

        public override void ReverseMapToInstance(TranslationLabelDTO source, TranslationLabel target)
        {
            target.Id = source.Id;
            // Rebuilding the item goes down to the group mapper, which calls the translation type
            // service, so each reverse-mapped label triggers that lookup.
            target.TranslationItem = this._translationItemBLLToDTOMapper.ReverseMap(source.TranslationItem);
            // Assigned without the mandatory check that MapToInstance applies to the language.
            target.LanguageId = source.LanguageId;
            target.MainLabel = source.MainLabel;
            target.LongLabel = source.LongLabel;
            target.Tooltip = source.Tooltip;
            target.Description = source.Description;
            target.Abbreviation = source.Abbreviation;
        }

        #endregion
    }
}
