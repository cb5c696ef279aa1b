/*
 * Maps workflow actions between entity and DTO, carrying id, name, description, display order and
 * the id of the action's category. The reverse direction passes name and description to
 * SetInternalFields together and assigns the rest.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Contracts.DTO.Workflows;
using CalreVik.Framework.Exceptions;
using CalreVik.Framework.Mapping;
using Action = CalreVik.BLL.Core.Entities.Workflows.Action;
namespace  CalreVik.BLL.Core.Mapping.BLLToDTO.Workflows;

public class ActionBLLToDTOMapper : BaseMapper<Action, ActionDTO>
{
   
    public override ActionDTO Map(Action source)
    {
        ActionDTO entity = new ActionDTO();
        MapToInstance(source, entity);
        return entity;
    }


    public override Action ReverseMap(ActionDTO source)
    {
        Action entity = new Action();
        ReverseMapToInstance(source, entity);
        return entity;
    }

    public override void MapToInstance(Action source, ActionDTO target)
    {
        target.Id = source.Id;
        target.InternalName = source.InternalName;
        target.InternalDescription = source.InternalDescription;
        target.DisplayOrder = source.DisplayOrder;
        target.ActionCategoryId = source.ActionCategoryId;
    
       
    }
    public override void ReverseMapToInstance(ActionDTO source, Action target)
    {
        target.Id = source.Id;
        target.SetInternalFields(source.InternalName, source.InternalDescription);
        target.DisplayOrder = source.DisplayOrder;
        target.ActionCategoryId = source.ActionCategoryId;
       
    }
}
