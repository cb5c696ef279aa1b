/*
 * Copies licence keys between the LicenceKey entity and LicenceKeyDTO: the key's id, the key value
 * and the id of the module it belongs to. Both directions write the same three properties, and the
 * mapper holds no state.
 */
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO
{
    public class LicenceKeyBLLToDTOMapper : BaseMapper<Entities.Licence.LicenceKey, LicenceKeyDTO>
    {
        public override LicenceKeyDTO Map(Entities.Licence.LicenceKey source)
        {
            var ret = new LicenceKeyDTO();
            this.MapToInstance(source, ret);
            return ret;
        }

        public override Entities.Licence.LicenceKey ReverseMap(LicenceKeyDTO source)
        {
            var ret = new Entities.Licence.LicenceKey();
            this.ReverseMapToInstance(source, ret);
            return ret;
        }

        public override void MapToInstance(Entities.Licence.LicenceKey source, LicenceKeyDTO target)
        {
            target.Id = source.Id;
            // The key value is assigned as it stands; nothing here checks or changes it.
            target.Key = source.Key;
            target.ModuleId = source.ModuleId;
        }

        public override void ReverseMapToInstance(LicenceKeyDTO source, Entities.Licence.LicenceKey target)
        {
            target.Id = source.Id;
            target.Key = source.Key;
            target.ModuleId = source.ModuleId;
        }
    }
}
