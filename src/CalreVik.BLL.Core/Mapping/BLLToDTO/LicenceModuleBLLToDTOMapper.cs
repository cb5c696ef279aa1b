/*
 * Copies licence modules between the LicenceModule entity and LicenceModuleDTO. The forward
 * direction reads id, internal name, internal description and display order directly. The reverse
 * direction sets name and description together through the entity's SetInternalFields.
 */
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO
{
    public class LicenceModuleBLLToDTOMapper : BaseMapper<Entities.Licence.LicenceModule, LicenceModuleDTO>
    {
        public override LicenceModuleDTO Map(Entities.Licence.LicenceModule source)
        {
            var ret = new LicenceModuleDTO();
            this.MapToInstance(source, ret);
            return ret;
        }

        public override Entities.Licence.LicenceModule ReverseMap(LicenceModuleDTO source)
        {
            var ret = new Entities.Licence.LicenceModule();
            this.ReverseMapToInstance(source, ret);
            return ret;
        }

        public override void MapToInstance(Entities.Licence.LicenceModule source, LicenceModuleDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayOrder = source.DisplayOrder;
        }

        public override void ReverseMapToInstance(LicenceModuleDTO source, Entities.Licence.LicenceModule target)
        {
            target.Id = source.Id;
            // Name and description are passed together through SetInternalFields rather than
            // assigned one by one, in the same way as FieldTagsDefinitionBLLToDTOMapper and
            // MetadataFamilyBLLToDTOMapper.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayOrder = source.DisplayOrder;
        }
    }
}
