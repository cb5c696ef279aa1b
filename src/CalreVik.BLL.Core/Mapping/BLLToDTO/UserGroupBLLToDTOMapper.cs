/*
 * Maps user groups between entity and DTO, covering name and description, administrator and
 * technical administrator flags, customer visibility, the directory identifiers, deletability,
 * visibility, display order and whether the group comes from Active Directory. The forward
 * direction copies all thirteen values by assignment; the reverse direction assigns all but name
 * and description, which it hands to SetInternalFields together.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Exceptions;
using CalreVik.Framework.Mapping;
using CalreVik.Contracts.DTO;
namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

public class UserGroupBLLToDTOMapper : BaseMapper<UserGroup, UserGroupDTO>
{
   
    public override UserGroupDTO Map(UserGroup source)
    {
        UserGroupDTO entity = new UserGroupDTO();
        MapToInstance(source, entity);
        return entity;
    }


    public override UserGroup ReverseMap(UserGroupDTO source)
    {
        UserGroup entity = new UserGroup();
        ReverseMapToInstance(source, entity);
        return entity;
    }

    public override void MapToInstance(UserGroup source, UserGroupDTO target)
    {
        target.Id = source.Id;
        target.InternalName = source.InternalName;
    	target.IsAdministrator = source.IsAdministrator;
    	target.IsTechnicalAdministrator = source.IsTechnicalAdministrator;
    	target.VisibleForCustomer = source.VisibleForCustomer;
    	// LDAPGuid1, LDAPGuid2 and LDAPId travel as three separate values alongside
    	// IsActiveDirectoryGroup; any consistency among them is left to the code that sets them.
    	target.LDAPGuid1 = source.LDAPGuid1;
    	target.LDAPGuid2 = source.LDAPGuid2;
    	target.LDAPId = source.LDAPId;
        target.InternalDescription = source.InternalDescription;
        target.UserDeletable = source.UserDeletable;
        target.IsVisible = source.IsVisible;
        target.DisplayOrder = source.DisplayOrder;
        target.IsActiveDirectoryGroup = source.IsActiveDirectoryGroup;
       
    }
    public override void ReverseMapToInstance(UserGroupDTO source, UserGroup target)
    {
        target.Id = source.Id;
        // Name and description must go through SetInternalFields as a pair, so changing how either
        // one is mapped means changing this single call.
        target.SetInternalFields(source.InternalName,source.InternalDescription);
    	target.IsAdministrator = source.IsAdministrator;
    	target.IsTechnicalAdministrator = source.IsTechnicalAdministrator;
    	target.VisibleForCustomer = source.VisibleForCustomer;
    	target.LDAPGuid1 = source.LDAPGuid1;
    	target.LDAPGuid2 = source.LDAPGuid2;
    	target.LDAPId = source.LDAPId;
        target.UserDeletable = source.UserDeletable;
        target.IsVisible = source.IsVisible;
        target.DisplayOrder = source.DisplayOrder;
        target.IsActiveDirectoryGroup = source.IsActiveDirectoryGroup;
       
    }
}
