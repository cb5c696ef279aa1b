/*
 * Maps setting categories between entity and DTO with no injected services, because both sides are
 * built with parameterless constructors. The forward direction reads InternalName and
 * InternalDescription as properties, while the reverse direction writes them together in one call.
 */
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.Contracts.DTO.Settings;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Settings
{
    public class SettingCategoryBLLToDTOMapper : BaseMapper<SettingCategory, SettingCategoryDTO>
    {
        public override SettingCategoryDTO Map(SettingCategory source)
        {
            var target = new SettingCategoryDTO();
            MapToInstance(source, target);
            return target;
        }

        public override SettingCategory ReverseMap(SettingCategoryDTO source)
        {
            var target = new SettingCategory();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(SettingCategory source, SettingCategoryDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }

        public override void ReverseMapToInstance(SettingCategoryDTO source, SettingCategory target)
        {
            target.Id = source.Id;
            // Name and description are passed to SetInternalFields as a pair. Both are taken from
            // the DTO on every call, even when only one of them changed.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
        }
    }
}
