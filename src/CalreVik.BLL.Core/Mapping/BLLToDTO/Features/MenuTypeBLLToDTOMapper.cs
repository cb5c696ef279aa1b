/*
 * Copies menu types (id, internal name and description, display order) to and from their DTO. Map
 * and ReverseMap create a new target and delegate to the in-place methods.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.Contracts.DTO.Features;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Features
{
    public class MenuTypeBLLToDTOMapper : BaseMapper<MenuType, MenuTypeDTO>
    {
        #region Methods

        public override MenuTypeDTO Map(MenuType source)
        {
            MenuTypeDTO lResult = new();

            this.MapToInstance(source, lResult);

            return lResult;
        }

        public override MenuType ReverseMap(MenuTypeDTO source)
        {
            // Needs no service, so the parameterless constructor is used.
            MenuType lMenuType = new();

            this.ReverseMapToInstance(source, lMenuType);

            return lMenuType;
        }

        public override void MapToInstance(MenuType source, MenuTypeDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }

        public override void ReverseMapToInstance(MenuTypeDTO source, MenuType target)
        {
            target.Id = source.Id;
            // SetInternalFields takes the name, then the description, in place of separate
            // assignments.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
        }

        #endregion
    }
}
