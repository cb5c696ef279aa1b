/*
 * Maps weights between entity and DTO: id, name, description, display order and the default and
 * visibility flags. Map and ReverseMap create the target and delegate to the ...ToInstance
 * methods, which copy every value, except that the reverse direction sets name and description
 * through SetInternalFields.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Exceptions;
using CalreVik.Framework.Mapping;
using CalreVik.Contracts.DTO;
namespace CalreVik.BLL.Core.Mapping.BLLToDTO;

public class WeightBLLToDTOMapper : BaseMapper<Weight, WeightDTO>
{
   
    public override WeightDTO Map(Weight source)
    {
        WeightDTO entity = new WeightDTO();
        MapToInstance(source, entity);
        return entity;
    }


    public override Weight ReverseMap(WeightDTO source)
    {
        Weight entity = new Weight();
        ReverseMapToInstance(source, entity);
        return entity;
    }

    public override void MapToInstance(Weight source, WeightDTO target)
    {
        target.Id = source.Id;
        target.InternalName = source.InternalName;
        target.InternalDescription = source.InternalDescription;
        target.DisplayOrder = source.DisplayOrder;
        // IsDefault is copied for this one record only; the mapper looks at no other weight when
        // setting it.
        target.IsDefault = source.IsDefault;
        target.IsVisible = source.IsVisible;
    
       
    }
    public override void ReverseMapToInstance(WeightDTO source, Weight target)
    {
        target.Id = source.Id;
        target.SetInternalFields(source.InternalName, source.InternalDescription);
        target.DisplayOrder = source.DisplayOrder;
        target.IsDefault = source.IsDefault;
        target.IsVisible = source.IsVisible;
       
    }
}
