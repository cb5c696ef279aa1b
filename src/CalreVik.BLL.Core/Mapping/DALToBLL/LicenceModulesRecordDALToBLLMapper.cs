/*
 * Converts licence module rows to LicenceModule entities and back. Internal name and description
 * go in through SetInternalFields and come back out through their properties.
 */
using CalreVik.BLL.Core.Entities.Licence;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Maps LicenceModulesRecord rows to LicenceModule entities and back.
    /// </summary>
    public class LicenceModulesRecordDALToBLLMapper : BaseMapper<LicenceModulesRecord, LicenceModule>
    {

        public override LicenceModule Map(LicenceModulesRecord source)
        {
            var target = new LicenceModule();
            MapToInstance(source, target);
            return target;
        }

        public override LicenceModulesRecord ReverseMap(LicenceModule source)
        {
            var target = new LicenceModulesRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(LicenceModulesRecord source, LicenceModule target)
        {
            target.Id = source.ModuleId;
            // Both values pass through one call rather than two assignments. Whatever
            // SetInternalFields stores is what ReverseMapToInstance later reads back.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
        }

        public override void ReverseMapToInstance(LicenceModule source, LicenceModulesRecord target)
        {
            // The record key is written only for saved modules, so an unsaved one leaves ModuleId
            // at its current value.
            if (source.Id.HasValue)
            {
                target.ModuleId = source.Id.Value;
            }

            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }
    }
}
