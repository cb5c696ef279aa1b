/*
 * Converts metadata types between the domain entity and the DTO. Map and ReverseMap each create a
 * fresh target and delegate to MapToInstance or ReverseMapToInstance. Both copy the category and
 * portal menu link ids, the internal name and description, picture and style keys, display order
 * settings, list column flags and feature flags. The two injected services are used only by the
 * MetadataType constructor in ReverseMap. The one structural difference between the directions is
 * that the reverse path sets name and description together through SetInternalFields instead of
 * two property assignments.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.DTO;
using CalreVik.Framework;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO
{
    public class MetadataTypeBLLToDTOMapper : BaseMapper<MetadataType, MetadataTypeDTO>
    {
        /// <summary>
        /// This service is held only to be handed to the MetadataType constructor, and the copy
        /// methods never use it.
        /// </summary>
        readonly IMetadataCategoryService _metadataCategoryService;
        readonly IEntityTranslationProvider _entityTranslationProvider;

        #region Constructors

        public MetadataTypeBLLToDTOMapper(
            IMetadataCategoryService metadataCategoryService,
            IEntityTranslationProvider entityTranslationProvider)
        {
            _entityTranslationProvider = entityTranslationProvider;
            _metadataCategoryService = metadataCategoryService;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates an empty DTO and lets MapToInstance fill it, so the field list lives in a single
        /// place.
        /// </summary>
        public override MetadataTypeDTO Map(MetadataType source)
        {
            MetadataTypeDTO target = new MetadataTypeDTO();
            this.MapToInstance(source, target);
            return target;
        }

        public override MetadataType ReverseMap(MetadataTypeDTO source)
        {
            // The entity takes the translation provider and the category service when it is
            // constructed, which is why this mapper is built with them.
            MetadataType target = new MetadataType(_entityTranslationProvider, _metadataCategoryService);
            this.ReverseMapToInstance(source, target);
            return target;
        }

        /// <summary>
        /// Writes onto a DTO supplied by the caller, and properties not assigned below keep
        /// whatever the target already held.
        /// </summary>
        public override void MapToInstance(MetadataType source, MetadataTypeDTO target)
        {
            target.Id = source.Id;
            target.MetadataCategoryId = source.MetadataCategoryId;
            target.PortalMenuAssociationLinkTypeId = source.PortalMenuAssociationLinkTypeId;
            // Name and description are read here as plain properties, while the reverse direction
            // writes them through one method call.
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.PictureKey = source.PictureKey;
            target.StyleKey = source.StyleKey;
            target.IsVisible = source.IsVisible;
            target.AllowComments = source.AllowComments;
            target.ShowInPortalMenu = source.ShowInPortalMenu;
            target.PortalDisplayOrder = source.PortalDisplayOrder;
            target.DisplayOrder = source.DisplayOrder;
            target.Color = source.Color;
            target.ShowCreationUserInList = source.ShowCreationUserInList;
            target.ShowCreationTimeInList = source.ShowCreationTimeInList;
            target.ShowUpdateUserInList = source.ShowUpdateUserInList;
            target.ShowUpdateTimeInList = source.ShowUpdateTimeInList;
            target.IsReferenceData = source.IsReferenceData;
            target.EnableRanking = source.EnableRanking;
            target.UsedForAiSearch = source.UsedForAiSearch;
            target.UsedForDataMarketplace = source.UsedForDataMarketplace;
            target.DetectedByBrowserExtension = source.DetectedByBrowserExtension;
        }

        /// <summary>
        /// Mirrors MapToInstance field for field, so any field added to one list must be added to
        /// the other or it will not survive a round trip.
        /// </summary>
        public override void ReverseMapToInstance(MetadataTypeDTO source, MetadataType target)
        {
            target.Id = source.Id;
            target.MetadataCategoryId = source.MetadataCategoryId;
            target.PortalMenuAssociationLinkTypeId = source.PortalMenuAssociationLinkTypeId;            
            // Name and description go into the entity together through SetInternalFields rather
            // than as separate assignments.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.PictureKey = source.PictureKey;
            target.StyleKey = source.StyleKey;
            target.IsVisible = source.IsVisible;
            target.AllowComments = source.AllowComments;
            target.ShowInPortalMenu = source.ShowInPortalMenu;
            target.PortalDisplayOrder = source.PortalDisplayOrder;
            target.DisplayOrder = source.DisplayOrder;
            target.Color = source.Color;
            target.ShowCreationUserInList = source.ShowCreationUserInList;
            target.ShowCreationTimeInList = source.ShowCreationTimeInList;
            target.ShowUpdateUserInList = source.ShowUpdateUserInList;
            target.ShowUpdateTimeInList = source.ShowUpdateTimeInList;
            target.IsReferenceData = source.IsReferenceData;
            target.EnableRanking = source.EnableRanking;
            target.UsedForAiSearch = source.UsedForAiSearch;
            target.UsedForDataMarketplace = source.UsedForDataMarketplace;
            target.DetectedByBrowserExtension = source.DetectedByBrowserExtension;
        }

        #endregion
    }
}
