/*
 * Converts translation types between the business entity and its DTO in both directions, carrying
 * id, name, description and display order. Map and ReverseMap each create a fresh target and hand
 * it to the matching ...ToInstance method, which callers can also use on their own to fill an
 * existing object.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Exceptions;
using CalreVik.Framework.Mapping;
using CalreVik.Contracts.DTO;
namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

public class TranslationTypeBLLToDTOMapper : BaseMapper<TranslationType, TranslationTypeDTO>
{
   
    public override TranslationTypeDTO Map(TranslationType source)
    {
        TranslationTypeDTO entity = new TranslationTypeDTO();
        MapToInstance(source, entity);
        return entity;
    }


    public override TranslationType ReverseMap(TranslationTypeDTO source)
    {
        TranslationType entity = new TranslationType();
        ReverseMapToInstance(source, entity);
        return entity;
    }

    public override void MapToInstance(TranslationType source, TranslationTypeDTO target)
    {
        target.Id = source.Id;
        target.InternalName = source.InternalName;
        target.InternalDescription = source.InternalDescription;
        target.DisplayOrder = source.DisplayOrder;
    
       
    }
    public override void ReverseMapToInstance(TranslationTypeDTO source, TranslationType target)
    {
        target.Id = source.Id;
        // Name and description go through SetInternalFields as one call rather than two property
        // writes, so any rule that method keeps also applies to values arriving from the DTO.
        target.SetInternalFields(source.InternalName, source.InternalDescription);
        target.DisplayOrder = source.DisplayOrder;
       
    }
}
