/*
 * Converts translation items between entity and DTO and nests the group conversion. The item's
 * TranslationGroup is converted by the injected TranslationGroupBLLToDTOMapper, so mapping an item
 * also applies that mapper's rules. In the forward direction the group must carry a translation
 * type, and in the reverse direction the type is looked up through the translation type service.
 * The element id, element string key, internal description and user-updatable flag are copied as
 * they are.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.Contracts.DTO;
using CalreVik.Framework;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO
{
    public class TranslationItemBLLToDTOMapper : BaseMapper<TranslationItem, TranslationItemDTO>
    {
        #region Fields

        /// <summary>
        /// The group mapper is injected as its concrete class, so item mapping is tied to that
        /// exact group conversion.
        /// </summary>
        readonly TranslationGroupBLLToDTOMapper _translationGroupBLLToDTOMapper;

        #endregion

        #region Constructors
        
        public TranslationItemBLLToDTOMapper(
            TranslationGroupBLLToDTOMapper translationGroupBLLToDTOMapper)
        {
            _translationGroupBLLToDTOMapper = translationGroupBLLToDTOMapper;
        }

        #endregion

        #region Methods

        public override TranslationItemDTO Map(TranslationItem source)
        {
            TranslationItemDTO target = new TranslationItemDTO();
            this.MapToInstance(source, target);
            return target;
        }

        public override TranslationItem ReverseMap(TranslationItemDTO source)
        {
            TranslationItem target = new TranslationItem();
            this.ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(TranslationItem source, TranslationItemDTO target)
        {
            target.Id = source.Id;
            // Produces a new group DTO for each item, so two items that share one group entity end
            // up with separate DTO copies of it.
            target.TranslationGroup = this._translationGroupBLLToDTOMapper.Map(source.TranslationGroup);
            target.ElementId = source.ElementId;            
            target.ElementStringKey = source.ElementStringKey;
            target.InternalDescription = source.InternalDescription;
            target.UserUpdatable = source.UserUpdatable;
        }

        public override void ReverseMapToInstance(TranslationItemDTO source, TranslationItem target)
        {
            target.Id = source.Id;
            // Likewise builds a new group entity for each item on the way back, each with its own
            // translation type lookup.
            target.TranslationGroup = this._translationGroupBLLToDTOMapper.ReverseMap(source.TranslationGroup);
            target.ElementId = source.ElementId;            
            target.ElementStringKey = source.ElementStringKey;
            target.InternalDescription = source.InternalDescription;
            target.UserUpdatable = source.UserUpdatable;
        }

        #endregion
    }
}
