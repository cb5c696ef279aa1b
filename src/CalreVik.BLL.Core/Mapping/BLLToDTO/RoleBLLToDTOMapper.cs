/*
 * Converts security roles between entity and DTO in both directions. Map and ReverseMap create a
 * fresh target and hand it to the instance-level copy methods. Those methods carry the id,
 * internal name and description, deletability, visibility, priority and display order, and the
 * deletion time and user. Role needs no services, so the mapper has no constructor.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.Contracts.DTO;
using CalreVik.Framework;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO
{
    public class RoleBLLToDTOMapper : BaseMapper<Role, RoleDTO>
    {
        #region Methods

        public override RoleDTO Map(Role source)
        {
            RoleDTO target = new RoleDTO();
            this.MapToInstance(source, target);
            return target;
        }

        public override Role ReverseMap(RoleDTO source)
        {
            Role target = new Role();
            this.ReverseMapToInstance(source, target);
            return target;
        }

        /// <summary>
        /// Writes into a DTO supplied by the caller, and fields not listed here are left as they
        /// were.
        /// </summary>
        public override void MapToInstance(Role source, RoleDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.UserDeletable = source.UserDeletable;
            target.IsVisible = source.IsVisible;
            target.PriorityOrder = source.PriorityOrder;
            target.DisplayOrder = source.DisplayOrder;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }

        public override void ReverseMapToInstance(RoleDTO source, Role target)
        {
            target.Id = source.Id;
            // Name and description go in through one entity method, while the forward direction
            // reads them as two separate properties.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.UserDeletable = source.UserDeletable;
            target.IsVisible = source.IsVisible;
            target.PriorityOrder = source.PriorityOrder;
            target.DisplayOrder = source.DisplayOrder;
            // Deletion time and deletion user are copied as they are, so a deleted role keeps its
            // deletion markers across a round trip through the DTO.
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }

        #endregion
    }
}
