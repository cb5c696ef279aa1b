/*
 * Converts metadata category rows to MetadataCategory entities and back. Each entity built by Map
 * receives the injected family service. The reverse direction requires a family id.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Maps MetadataCategoriesRecord rows to MetadataCategory entities and back.
    /// </summary>
    public class MetadataCategoriesRecordDALToBLLMapper : BaseMapper<MetadataCategoriesRecord, MetadataCategory>
    {
        /// <summary>
        /// Handed to every category this mapper builds; MapToInstance alone does not supply it to
        /// an existing target.
        /// </summary>
        private readonly IMetadataFamilyService _metadataFamilyService;

        public MetadataCategoriesRecordDALToBLLMapper(IMetadataFamilyService metadataFamilyService)
        {
            _metadataFamilyService = metadataFamilyService;
        }

        public override MetadataCategory Map(MetadataCategoriesRecord source)
        {
            var target = new MetadataCategory(_metadataFamilyService);
            MapToInstance(source, target);
            return target;
        }

        public override MetadataCategoriesRecord ReverseMap(MetadataCategory source)
        {
            var target = new MetadataCategoriesRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(MetadataCategoriesRecord source, MetadataCategory target)
        {
            // Internal name and description go through SetInternalFields; the reverse direction
            // reads them back from their properties.
            target.Id = source.MetadataCategoryId;
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.MetadataFamilyId = source.MetadataFamilyId;
            target.DisplayOrder = source.DisplayOrder;
            target.Color = source.Color;
        }

        public override void ReverseMapToInstance(MetadataCategory source, MetadataCategoriesRecord target)
        {
            if (source.Id.HasValue)
            {
                target.MetadataCategoryId = source.Id.Value;
            }

            // MetadataFamilyId is required. A null throws InvalidOperationException after the key
            // is set but before the names are copied.
            target.MetadataFamilyId = source.MetadataFamilyId.Value;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
            target.Color = source.Color;
        }
    }
}
