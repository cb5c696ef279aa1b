/*
 * Maps workflow action categories between entity and DTO, copying id, name, description and
 * display order. Map and ReverseMap create the target with a parameterless constructor and fill it
 * through MapToInstance or ReverseMapToInstance, which callers may also use to update an existing
 * object.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Contracts.DTO.Workflows;
using CalreVik.Framework.Exceptions;
using CalreVik.Framework.Mapping;
using CalreVik.Contracts.DTO.Workflows;
namespace  CalreVik.BLL.Core.Mapping.BLLToDTO.Workflows;

public class ActionCategoryBLLToDTOMapper : BaseMapper<ActionCategory, ActionCategoryDTO>
{
   
    public override ActionCategoryDTO Map(ActionCategory source)
    {
        ActionCategoryDTO entity = new ActionCategoryDTO();
        MapToInstance(source, entity);
        return entity;
    }


    public override ActionCategory ReverseMap(ActionCategoryDTO source)
    {
        ActionCategory entity = new ActionCategory();
        ReverseMapToInstance(source, entity);
        return entity;
    }

    public override void MapToInstance(ActionCategory source, ActionCategoryDTO target)
    {
        target.Id = source.Id;
        target.InternalName = source.InternalName;
        target.InternalDescription = source.InternalDescription;
        target.DisplayOrder = source.DisplayOrder;
    
       
    }
    public override void ReverseMapToInstance(ActionCategoryDTO source, ActionCategory target)
    {
        target.Id = source.Id;
        // Name and description are written through SetInternalFields rather than by separate
        // assignments, matching the action and weight mappers.
        target.SetInternalFields(source.InternalName, source.InternalDescription);
        target.DisplayOrder = source.DisplayOrder;
       
    }
}
