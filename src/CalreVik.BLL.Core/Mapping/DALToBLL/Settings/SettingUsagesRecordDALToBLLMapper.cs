/*
 * Converts setting usage rows to SettingUsage entities and back. The entity has no service
 * dependencies, so Map creates it directly before MapToInstance fills the key, the internal fields
 * and the display order. The reverse direction writes the same fields to a fresh record.
 */
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Settings
{
    /// <summary>
    /// Maps SettingUsagesRecord rows to SettingUsage entities and back.
    /// </summary>
    public class SettingUsagesRecordDALToBLLMapper : BaseMapper<SettingUsagesRecord, SettingUsage>
    {

        public override SettingUsage Map(SettingUsagesRecord source)
        {
            var target = new SettingUsage();
            MapToInstance(source, target);
            return target;
        }

        public override SettingUsagesRecord ReverseMap(SettingUsage source)
        {
            var target = new SettingUsagesRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(SettingUsagesRecord source, SettingUsage target)
        {
            target.Id = source.SettingUsageId;
            // The internal name and description must be set together through SetInternalFields,
            // and ReverseMapToInstance reads them back as separate properties.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
        }

        public override void ReverseMapToInstance(SettingUsage source, SettingUsagesRecord target)
        {
            // A usage without an Id leaves SettingUsageId at its default value, which marks the
            // record as new.
            if (source.Id.HasValue)
            {
                target.SettingUsageId = source.Id.Value;
            }

            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }
    }
}
