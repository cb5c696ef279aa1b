/*
 * Converts the link between a metadata type and a menu between entity and DTO, with Map and
 * ReverseMap creating a fresh target and copying the same three ids, the link id, the metadata
 * type id and the menu id, in both directions.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services;
using CalreVik.Contracts.DTO;
using CalreVik.Framework;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO
{
    public class MetadataTypeMenuBLLToDTOMapper : BaseMapper<MetadataTypeMenu, MetadataTypeMenuDTO>
    {
        #region Methods

        public override MetadataTypeMenuDTO Map(MetadataTypeMenu source)
        {
            MetadataTypeMenuDTO target = new MetadataTypeMenuDTO();
            this.MapToInstance(source, target);
            return target;
        }

        public override MetadataTypeMenu ReverseMap(MetadataTypeMenuDTO source)
        {
            // A plain constructor with no services, unlike the entities built by the mappers that
            // take dependencies.
            MetadataTypeMenu target = new MetadataTypeMenu();
            this.ReverseMapToInstance(source, target);
            return target;
        }

        /// <summary>
        /// Copies ids only, without loading or checking any menu or type, so an id that points
        /// nowhere passes through unchanged.
        /// </summary>
        public override void MapToInstance(MetadataTypeMenu source, MetadataTypeMenuDTO target)
        {
            target.Id = source.Id;
            target.MetadataTypeId = source.MetadataTypeId;
            target.MenuId = source.MenuId;
        }

        public override void ReverseMapToInstance(MetadataTypeMenuDTO source, MetadataTypeMenu target)
        {
            target.Id = source.Id;
            target.MetadataTypeId = source.MetadataTypeId;
            target.MenuId = source.MenuId;
        }

        #endregion
    }
}
