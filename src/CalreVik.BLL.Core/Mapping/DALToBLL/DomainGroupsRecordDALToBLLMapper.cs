/*
 * Converts domain group rows to DomainGroup entities and back. It copies the key, internal name,
 * description and display order. The name and description are applied through SetInternalFields
 * when loading.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.DAL.Model;
using Omu.ValueInjecter;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    public class DomainGroupsRecordDALToBLLMapper : BaseMapper<DomainGroupsRecord, DomainGroup>
    {
        public override DomainGroup Map(DomainGroupsRecord source)
        {
            var result = new DomainGroup();
            MapToInstance(source, result);
            return result;
        }

        public override DomainGroupsRecord ReverseMap(DomainGroup source)
        {
            var result = new DomainGroupsRecord();
            ReverseMapToInstance(source, result);
            return result;
        }

        public override void MapToInstance(DomainGroupsRecord source, DomainGroup target)
        {
            target.Id = source.DomainGroupId;
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
        }

        public override void ReverseMapToInstance(DomainGroup source, DomainGroupsRecord target)
        {
            // The key is written only for an entity that has one; the name, description and order
            // are always copied.
            if (source.Id != null)
            {
                target.DomainGroupId = source.Id.Value;
            }
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }
    }
}
