/*
 * Converts setting category rows to SettingCategory entities and back. The entity needs no
 * services, so Map creates it directly and fills it through MapToInstance. Only the key, the
 * internal name, the description and the display order are mapped.
 */
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Settings
{
    /// <summary>
    /// Maps SettingCategoriesRecord rows to SettingCategory entities and back.
    /// </summary>
    public class SettingCategoriesRecordDALtoBLLMapper : BaseMapper<SettingCategoriesRecord, SettingCategory>
    {

        public override SettingCategory Map(SettingCategoriesRecord source)
        {
            var target = new SettingCategory();
            MapToInstance(source, target);
            return target;
        }

        public override SettingCategoriesRecord ReverseMap(SettingCategory source)
        {
            var target = new SettingCategoriesRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(SettingCategoriesRecord source, SettingCategory target)
        {
            target.Id = source.SettingCategoryId;
            // The name and description go in through SetInternalFields as a pair, and the reverse
            // direction reads them back through separate properties.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
        }

        public override void ReverseMapToInstance(SettingCategory source, SettingCategoriesRecord target)
        {
            // A category without an Id leaves SettingCategoryId at its default, which marks the
            // record as new.
            if (source.Id.HasValue)
            {
                target.SettingCategoryId = source.Id.Value;
            }

            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }
    }
}
