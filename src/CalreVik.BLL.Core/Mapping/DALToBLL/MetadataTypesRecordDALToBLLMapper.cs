/*
 * Converts between MetadataTypesRecord and MetadataType, carrying the type's category,
 * portal-menu, list-column and feature flags. The mapper keeps the translation provider and
 * metadata category service it is constructed with and passes both to every MetadataType that Map
 * creates. MapToInstance does not set them, so an instance passed in directly keeps the services
 * it was built with. Name and description go in through SetInternalFields but come back out
 * through the InternalName and InternalDescription properties. ReverseMapToInstance needs
 * MetadataCategoryId to be set.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Maps MetadataTypesRecord rows to MetadataType entities and back.
    /// </summary>
    public class MetadataTypesRecordDALToBLLMapper : BaseMapper<MetadataTypesRecord, MetadataType>
    {
        /// <summary>
        /// Used only to construct entities in Map; the mapper itself calls nothing on either
        /// dependency.
        /// </summary>
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        private readonly IMetadataCategoryService _metadataCategoryService;

        /// <summary>
        /// Both dependencies are stored as given, with no null check, so a null service reaches
        /// every entity Map creates.
        /// </summary>
        public MetadataTypesRecordDALToBLLMapper(IEntityTranslationProvider entityTranslationProvider, IMetadataCategoryService metadataCategoryService)
        {
            _entityTranslationProvider = entityTranslationProvider;
            _metadataCategoryService = metadataCategoryService;
        }

        public override MetadataType Map(MetadataTypesRecord source)
        {
            // The entity receives its services at construction, before MapToInstance copies any
            // field onto it.
            var target = new MetadataType(_entityTranslationProvider, _metadataCategoryService);
            MapToInstance(source, target);
            return target;
        }

        public override MetadataTypesRecord ReverseMap(MetadataType source)
        {
            var target = new MetadataTypesRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(MetadataTypesRecord source, MetadataType target)
        {
            target.Id = source.MetadataTypeId;
            // Name and description are set together through SetInternalFields rather than through
            // the properties, while the reverse direction reads them back through InternalName and
            // InternalDescription.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.MetadataCategoryId = source.MetadataCategoryId;
            target.PortalMenuAssociationLinkTypeId = source.PortalMenuAssociationLinkTypeId;
            target.PictureKey = source.PictureKey;
            target.StyleKey = source.StyleKey;
            target.ShowInPortalMenu = source.ShowInPortalMenu;
            target.AllowComments = source.AllowComments;
            target.IsVisible = source.IsVisible;
            target.DisplayOrder = source.DisplayOrder;
            target.PortalDisplayOrder = source.PortalDisplayOrder;
            target.IsReferenceData = source.IsReferenceData;
            target.EnableRanking = source.EnableRanking;
            target.UsedForAiSearch = source.UsedForAiSearch;
            target.UsedForDataMarketplace = source.UsedForDataMarketplace;
            target.DetectedByBrowserExtension = source.DetectedByBrowserExtension;
            target.Color = source.Color;
            target.ShowCreationUserInList = source.ShowCreationUserInList;
            target.ShowCreationTimeInList = source.ShowCreationTimeInList;
            target.ShowUpdateUserInList = source.ShowUpdateUserInList;
            target.ShowUpdateTimeInList = source.ShowUpdateTimeInList;
        }

        public override void ReverseMapToInstance(MetadataType source, MetadataTypesRecord target)
        {
            // The key is written only when present, so a new type keeps the record's default key.
            if (source.Id.HasValue)
            {
                target.MetadataTypeId = source.Id.Value;
            }

            // Value throws InvalidOperationException if the entity has no category id; the
            // remaining values are assigned directly without such a check.
            target.MetadataCategoryId = source.MetadataCategoryId.Value;
            target.PortalMenuAssociationLinkTypeId = source.PortalMenuAssociationLinkTypeId;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.PictureKey = source.PictureKey;
            target.StyleKey = source.StyleKey;
            target.ShowInPortalMenu = source.ShowInPortalMenu;
            target.AllowComments = source.AllowComments;
            target.IsVisible = source.IsVisible;
            target.DisplayOrder = source.DisplayOrder;
            target.PortalDisplayOrder = source.PortalDisplayOrder;
            target.IsReferenceData = source.IsReferenceData;
            target.EnableRanking = source.EnableRanking;
            target.UsedForAiSearch = source.UsedForAiSearch;
            target.UsedForDataMarketplace = source.UsedForDataMarketplace;
            target.DetectedByBrowserExtension = source.DetectedByBrowserExtension;
            target.Color = source.Color;
            target.ShowCreationUserInList = source.ShowCreationUserInList;
            target.ShowCreationTimeInList = source.ShowCreationTimeInList;
            target.ShowUpdateUserInList = source.ShowUpdateUserInList;
            target.ShowUpdateTimeInList = source.ShowUpdateTimeInList;
        }
    }
}
