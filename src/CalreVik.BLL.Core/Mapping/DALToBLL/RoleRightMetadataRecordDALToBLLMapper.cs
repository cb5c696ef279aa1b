/*
 * Converts between RoleRightMetadataRecord and RoleRightMetadata, which hold a role's read, edit,
 * extended-edit and delete flags for a metadata type and a field category. Map and ReverseMap
 * create an empty target and delegate to the matching *ToInstance method. The reverse direction
 * requires the entity's role, metadata type and field category ids.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Maps RoleRightMetadataRecord rows to RoleRightMetadata entities and back.
    /// </summary>
    public class RoleRightMetadataRecordDALToBLLMapper : BaseMapper<RoleRightMetadataRecord, RoleRightMetadata>
    {

        public override RoleRightMetadata Map(RoleRightMetadataRecord source)
        {
            var target = new RoleRightMetadata();
            MapToInstance(source, target);
            return target;
        }

        public override RoleRightMetadataRecord ReverseMap(RoleRightMetadata source)
        {
            var target = new RoleRightMetadataRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(RoleRightMetadataRecord source, RoleRightMetadata target)
        {
            target.Id = source.RoleRightMetadataId;
            target.RoleId = source.RoleId;
            target.MetadataTypeId = source.MetadataTypeId;
            target.FieldCategoryId = source.FieldCategoryId;
            target.AllowRead = source.AllowRead;
            target.AllowEdition = source.AllowEdition;
            target.AllowExtendedEdition = source.AllowExtendedEdition;
            target.AllowDelete = source.AllowDelete;
        }

        public override void ReverseMapToInstance(RoleRightMetadata source, RoleRightMetadataRecord target)
        {
            // The key is copied only when present, so a new entity leaves the record's key at its
            // current value.
            if (source.Id.HasValue)
            {
                target.RoleRightMetadataId = source.Id.Value;
            }

            // Each Value throws InvalidOperationException when that id is null. If RoleId is set
            // but MetadataTypeId is not, for example, RoleId has already been written when the
            // exception is thrown, so the target record is left partly written.
            target.RoleId = source.RoleId.Value;
            target.MetadataTypeId = source.MetadataTypeId.Value;
            target.FieldCategoryId = source.FieldCategoryId.Value;
            target.AllowRead = source.AllowRead;
            target.AllowEdition = source.AllowEdition;
            target.AllowExtendedEdition = source.AllowExtendedEdition;
            target.AllowDelete = source.AllowDelete;
        }
    }
}
