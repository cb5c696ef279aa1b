/*
 * Converts metadata creation origin rows to MetadataCreationOrigin entities and back, copying id,
 * internal name and description, and display order.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Maps MetadataCreationOriginsRecord rows to MetadataCreationOrigin entities and back.
    /// </summary>
    public class MetadataCreationOriginsRecordDALToBLLMapper : BaseMapper<MetadataCreationOriginsRecord, MetadataCreationOrigin>
    {

        public override MetadataCreationOrigin Map(MetadataCreationOriginsRecord source)
        {
            var target = new MetadataCreationOrigin();
            MapToInstance(source, target);
            return target;
        }

        public override MetadataCreationOriginsRecord ReverseMap(MetadataCreationOrigin source)
        {
            var target = new MetadataCreationOriginsRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(MetadataCreationOriginsRecord source, MetadataCreationOrigin target)
        {
            target.Id = source.MetadataCreationOriginId;
            // Names go in through SetInternalFields; ReverseMapToInstance reads them back from
            // InternalName and InternalDescription.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
        }

        public override void ReverseMapToInstance(MetadataCreationOrigin source, MetadataCreationOriginsRecord target)
        {
            // An unsaved origin leaves MetadataCreationOriginId untouched, so ReverseMap returns a
            // record with the default key.
            if (source.Id.HasValue)
            {
                target.MetadataCreationOriginId = source.Id.Value;
            }

            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }
    }
}
