/*
 * Converts metadata family rows to MetadataFamily entities and back: id, internal name and
 * description through SetInternalFields, and display order.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Maps MetadataFamiliesRecord rows to MetadataFamily entities and back.
    /// </summary>
    public class MetadataFamiliesRecordDALToBLLMapper : BaseMapper<MetadataFamiliesRecord, MetadataFamily>
    {

        public override MetadataFamily Map(MetadataFamiliesRecord source)
        {
            var target = new MetadataFamily();
            MapToInstance(source, target);
            return target;
        }

        public override MetadataFamiliesRecord ReverseMap(MetadataFamily source)
        {
            var target = new MetadataFamiliesRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(MetadataFamiliesRecord source, MetadataFamily target)
        {
            // The row's MetadataFamilyId becomes the entity's Id.
            target.Id = source.MetadataFamilyId;
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
        }

        public override void ReverseMapToInstance(MetadataFamily source, MetadataFamiliesRecord target)
        {
            // Key copied only for a saved family; otherwise the record keeps its current
            // MetadataFamilyId.
            if (source.Id.HasValue)
            {
                target.MetadataFamilyId = source.Id.Value;
            }

            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }
    }
}
