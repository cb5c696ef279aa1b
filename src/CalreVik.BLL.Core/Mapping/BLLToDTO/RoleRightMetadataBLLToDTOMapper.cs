/*
 * Converts role permissions on a metadata type and field category between entity and DTO. Map and
 * ReverseMap each create a fresh target and delegate to the copy methods. Those methods carry the
 * three ids and the read, delete, edition and extended edition flags. The forward direction
 * unwraps the entity's optional ids and fails when any of them is missing. The reverse direction
 * assigns the DTO values straight onto the entity.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.Contracts.DTO;
using CalreVik.Framework;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO
{
    public class RoleRightMetadataBLLToDTOMapper : BaseMapper<RoleRightMetadata, RoleRightMetadataDTO>
    {
        #region Methods

        /// <summary>
        /// Throws when any of the three ids is unset on the entity, because of the unwrapping done
        /// in MapToInstance.
        /// </summary>
        public override RoleRightMetadataDTO Map(RoleRightMetadata source)
        {
            RoleRightMetadataDTO target = new RoleRightMetadataDTO();
            this.MapToInstance(source, target);
            return target;
        }

        public override RoleRightMetadata ReverseMap(RoleRightMetadataDTO source)
        {
            RoleRightMetadata target = new RoleRightMetadata();
            this.ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(RoleRightMetadata source, RoleRightMetadataDTO target)
        {
            target.Id = source.Id;
            //Remarque : le roleid, metadataid et fieldcategoryid ne peuvent être vides en BDD. Si c'est le cas une exception sera levée.
            target.RoleId = source.RoleId.GetValueOrThrow();
            target.MetadataTypeId = source.MetadataTypeId.GetValueOrThrow();
            target.FieldCategoryId = source.FieldCategoryId.GetValueOrThrow();
            // The four permission flags are copied unchanged in both directions.
            target.AllowRead = source.AllowRead;
            target.AllowDelete = source.AllowDelete;
            target.AllowEdition = source.AllowEdition;
            target.AllowExtendedEdition = source.AllowExtendedEdition;
        }

        public override void ReverseMapToInstance(RoleRightMetadataDTO source, RoleRightMetadata target)
        {
            target.Id = source.Id;
            // Assigned directly, so whatever the DTO holds becomes the entity value with no check
            // here.
            target.RoleId = source.RoleId;
            target.MetadataTypeId = source.MetadataTypeId;
            target.FieldCategoryId = source.FieldCategoryId;
            target.AllowRead = source.AllowRead;
            target.AllowDelete = source.AllowDelete;
            target.AllowEdition = source.AllowEdition;
            target.AllowExtendedEdition = source.AllowExtendedEdition;
        }

        #endregion
    }
}
