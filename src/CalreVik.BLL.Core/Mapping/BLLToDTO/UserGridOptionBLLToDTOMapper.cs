/*
 * Maps per-user grid option records between entity and DTO, carrying the owning user, the metadata
 * type, domain and language they apply to, and the Parameters value, with the same six properties
 * in each direction.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Exceptions;
using CalreVik.Framework.Mapping;
using CalreVik.Contracts.DTO;
namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

public class UserGridOptionBLLToDTOMapper : BaseMapper<UserGridOption, UserGridOptionDTO>
{
   
    public override UserGridOptionDTO Map(UserGridOption source)
    {
        UserGridOptionDTO entity = new UserGridOptionDTO();
        MapToInstance(source, entity);
        return entity;
    }


    public override UserGridOption ReverseMap(UserGridOptionDTO source)
    {
        // The entity needs no services to construct, so the mapper keeps no fields.
        UserGridOption entity = new UserGridOption();
        ReverseMapToInstance(source, entity);
        return entity;
    }

    public override void MapToInstance(UserGridOption source, UserGridOptionDTO target)
    {
        target.Id = source.Id;
        target.MetadataTypeId = source.MetadataTypeId;
        target.DomainId = source.DomainId;
        target.LanguageId = source.LanguageId;
        target.UserId = source.UserId;
        // Parameters is passed over as a single value; this mapper neither reads nor reshapes its
        // contents.
        target.Parameters = source.Parameters;
    
       
    }
    public override void ReverseMapToInstance(UserGridOptionDTO source, UserGridOption target)
    {
        target.Id = source.Id;
        target.MetadataTypeId = source.MetadataTypeId;
        target.DomainId = source.DomainId;
        target.LanguageId = source.LanguageId;
        target.UserId = source.UserId;
        target.Parameters = source.Parameters;
       
    }
}
