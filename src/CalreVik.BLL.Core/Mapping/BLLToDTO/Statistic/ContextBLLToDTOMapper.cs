/*
 * Copies a statistics context (its Id, internal name and display order) between entity and DTO in
 * both directions. No services are needed, so the constructor is empty and both targets are
 * created with plain constructors.
 */
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.Contracts.DTO.Statistic;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Statistic
{
    public class ContextBLLToDTOMapper : BaseMapper<Context, ContextDTO>
    {
        public ContextBLLToDTOMapper()
        {
        }

        public override ContextDTO Map(Context source)
        {
            var target = new ContextDTO();
            MapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(Context source, ContextDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.DisplayOrder = source.DisplayOrder;
        }

        public override Context ReverseMap(ContextDTO source)
        {
            var target = new Context();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void ReverseMapToInstance(ContextDTO source, Context target)
        {
            target.Id = source.Id;
            // Unlike the category, usage, start page and tag mappers, this one assigns the name
            // directly instead of calling SetInternalFields, and it has no description to copy.
            target.InternalName = source.InternalName;
            target.DisplayOrder = source.DisplayOrder;
        }
    }
}
