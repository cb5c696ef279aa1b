/*
 * Maps users between the business entity and the DTO, covering names, login, email, last
 * connection, account state, default language, picture key, customer visibility and the creation,
 * update and delete audit stamps. Both directions copy the same sixteen properties one to one, so
 * MapToInstance and ReverseMapToInstance must be changed together when a field is added. Map and
 * ReverseMap only create the target and call those methods.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Exceptions;
using CalreVik.Framework.Mapping;
using CalreVik.Contracts.DTO;
namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

public class UserBLLToDTOMapper : BaseMapper<User, UserDTO>
{
   
    public override UserDTO Map(User source)
    {
        UserDTO entity = new UserDTO();
        MapToInstance(source, entity);
        return entity;
    }


    public override User ReverseMap(UserDTO source)
    {
        User entity = new User();
        ReverseMapToInstance(source, entity);
        return entity;
    }

    public override void MapToInstance(User source, UserDTO target)
    {
        target.Id = source.Id;
        target.LastName = source.LastName;
        target.FirstName = source.FirstName;
        target.Login = source.Login;
        target.Email = source.Email;
        // LastConnection and the audit stamps are copied as stored rather than set to the current
        // time, so mapping never changes when the user was created, updated or deleted.
        target.LastConnection = source.LastConnection;
        target.AccountEnabled = source.AccountEnabled;
        target.DefaultLanguageId = source.DefaultLanguageId;
        target.PictureKey = source.PictureKey;
        target.VisibleForCustomer = source.VisibleForCustomer;
        target.CreationTime = source.CreationTime;
        target.CreationUserId = source.CreationUserId;
        target.UpdateTime = source.UpdateTime;
        target.UpdateUserId = source.UpdateUserId;
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
    
       
    }
    public override void ReverseMapToInstance(UserDTO source, User target)
    {
        // Every value, including AccountEnabled and the audit stamps, is taken from the DTO as it
        // stands, so whoever builds the DTO decides these values for the entity.
        target.Id = source.Id;
        target.LastName = source.LastName;
        target.FirstName = source.FirstName;
        target.Login = source.Login;
        target.Email = source.Email;
        target.LastConnection = source.LastConnection;
        target.AccountEnabled = source.AccountEnabled;
        target.DefaultLanguageId = source.DefaultLanguageId;
        target.PictureKey = source.PictureKey;
        target.VisibleForCustomer = source.VisibleForCustomer;
        target.CreationTime = source.CreationTime;
        target.CreationUserId = source.CreationUserId;
        target.UpdateTime = source.UpdateTime;
        target.UpdateUserId = source.UpdateUserId;
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
       
    }
}
