/*
 * Converts between MetadataTypeMenusRecord and MetadataTypeMenu, which link a metadata type id to
 * a menu id. Map and ReverseMap each build an empty target and pass it to the matching *ToInstance
 * method, which copies the same three values in opposite directions.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Maps MetadataTypeMenusRecord rows to MetadataTypeMenu entities and back.
    /// </summary>
    public class MetadataTypeMenusRecordDALToBLLMapper : BaseMapper<MetadataTypeMenusRecord, MetadataTypeMenu>
    {

        public override MetadataTypeMenu Map(MetadataTypeMenusRecord source)
        {
            var target = new MetadataTypeMenu();
            MapToInstance(source, target);
            return target;
        }

        public override MetadataTypeMenusRecord ReverseMap(MetadataTypeMenu source)
        {
            var target = new MetadataTypeMenusRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(MetadataTypeMenusRecord source, MetadataTypeMenu target)
        {
            target.Id = source.MetadataTypeMenuId;
            target.MetadataTypeId = source.MetadataTypeId;
            target.MenuId = source.MenuId;
        }

        public override void ReverseMapToInstance(MetadataTypeMenu source, MetadataTypeMenusRecord target)
        {
            // A missing Id leaves the record's key untouched, so a new link goes out with the
            // record's default key, and an existing record passed to ReverseMapToInstance keeps
            // its own key.
            if (source.Id.HasValue)
            {
                target.MetadataTypeMenuId = source.Id.Value;
            }

            target.MetadataTypeId = source.MetadataTypeId;
            target.MenuId = source.MenuId;
        }
    }
}
