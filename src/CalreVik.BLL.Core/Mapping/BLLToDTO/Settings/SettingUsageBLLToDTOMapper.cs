/*
 * Maps setting usages between entity and DTO and needs no injected services, because both types
 * are built with parameterless constructors. Each direction copies Id, name, description and
 * display order. Map and ReverseMap only create the target and delegate to the in-place copy
 * methods.
 */
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.Contracts.DTO.Settings;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Settings
{
    public class SettingUsageBLLToDTOMapper : BaseMapper<SettingUsage, SettingUsageDTO>
    {
        public override SettingUsageDTO Map(SettingUsage source)
        {
            var target = new SettingUsageDTO();
            MapToInstance(source, target);
            return target;
        }

        public override SettingUsage ReverseMap(SettingUsageDTO source)
        {
            var target = new SettingUsage();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(SettingUsage source, SettingUsageDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }

        public override void ReverseMapToInstance(SettingUsageDTO source, SettingUsage target)
        {
            target.Id = source.Id;
            // Here name and description are set together through SetInternalFields, not through
            // the separate properties that MapToInstance reads.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
        }
    }
}
