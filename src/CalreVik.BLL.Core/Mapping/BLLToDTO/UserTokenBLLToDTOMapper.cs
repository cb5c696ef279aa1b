/*
 * Maps user tokens between entity and DTO, copying the owner id, token value, usage and disabled
 * dates, creation time and Usage value, with the same seven properties in each direction.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Exceptions;
using CalreVik.Framework.Mapping;
using CalreVik.Contracts.DTO;
namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

public class UserTokenBLLToDTOMapper : BaseMapper<UserToken, UserTokenDTO>
{
   
    public override UserTokenDTO Map(UserToken source)
    {
        UserTokenDTO entity = new UserTokenDTO();
        MapToInstance(source, entity);
        return entity;
    }


    public override UserToken ReverseMap(UserTokenDTO source)
    {
        // A new token entity is created empty and every property, Id included, is then overwritten
        // from the DTO.
        UserToken entity = new UserToken();
        ReverseMapToInstance(source, entity);
        return entity;
    }

    public override void MapToInstance(UserToken source, UserTokenDTO target)
    {
        target.Id = source.Id;
        target.UserId = source.UserId;
        target.TokenValue = source.TokenValue;
        target.DateUsage = source.DateUsage;
        // DateUsage, DateDisabled and CreationTime are copied as stored rather than recomputed, so
        // mapping never marks a token as used or disabled.
        target.DateDisabled = source.DateDisabled;
        target.CreationTime = source.CreationTime;
        target.Usage = source.Usage;
    
       
    }
    public override void ReverseMapToInstance(UserTokenDTO source, UserToken target)
    {
        target.Id = source.Id;
        target.UserId = source.UserId;
        target.TokenValue = source.TokenValue;
        target.DateUsage = source.DateUsage;
        target.DateDisabled = source.DateDisabled;
        target.CreationTime = source.CreationTime;
        target.Usage = source.Usage;
       
    }
}
