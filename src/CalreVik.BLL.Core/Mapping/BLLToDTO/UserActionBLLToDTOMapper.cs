/*
 * Copies a recorded user action between entity and DTO: its id, the user id, the event type, the
 * object id and the event time, with the same five values in each direction. Map and ReverseMap
 * build a new target with a parameterless constructor and fill it through the ...ToInstance
 * methods.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Exceptions;
using CalreVik.Framework.Mapping;
using CalreVik.Contracts.DTO;
namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

public class UserActionBLLToDTOMapper : BaseMapper<UserAction, UserActionDTO>
{
   
    public override UserActionDTO Map(UserAction source)
    {
        UserActionDTO entity = new UserActionDTO();
        MapToInstance(source, entity);
        return entity;
    }


    public override UserAction ReverseMap(UserActionDTO source)
    {
        // The entity is created with no arguments, so this mapper needs no injected services and
        // keeps no fields of its own.
        UserAction entity = new UserAction();
        ReverseMapToInstance(source, entity);
        return entity;
    }

    public override void MapToInstance(UserAction source, UserActionDTO target)
    {
        target.Id = source.Id;
        target.UserId = source.UserId;
        target.EventType = source.EventType;
        target.ObjectId = source.ObjectId;
        target.EventTime = source.EventTime;
    
       
    }
    public override void ReverseMapToInstance(UserActionDTO source, UserAction target)
    {
        target.Id = source.Id;
        target.UserId = source.UserId;
        target.EventType = source.EventType;
        target.ObjectId = source.ObjectId;
        target.EventTime = source.EventTime;
       
    }
}
