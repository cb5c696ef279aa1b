/*
 * Converts the association between a role and an application feature between entity and DTO, with
 * both directions copying the association id, the feature id and the role id, and with Map and
 * ReverseMap creating the target and delegating the copy.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.Contracts.DTO;
using CalreVik.Framework;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO
{
    public class RoleRightFeatureBLLToDTOMapper : BaseMapper<RoleRightFeature, RoleRightFeatureDTO>
    {
        #region Methods

        public override RoleRightFeatureDTO Map(RoleRightFeature source)
        {
            RoleRightFeatureDTO target = new RoleRightFeatureDTO();
            this.MapToInstance(source, target);
            return target;
        }

        public override RoleRightFeature ReverseMap(RoleRightFeatureDTO source)
        {
            RoleRightFeature target = new RoleRightFeature();
            this.ReverseMapToInstance(source, target);
            return target;
        }

        /// <summary>
        /// Only ids are carried, and neither the role nor the feature is looked up, so ids that do
        /// not match are not caught here.
        /// </summary>
        public override void MapToInstance(RoleRightFeature source, RoleRightFeatureDTO target)
        {
            target.Id = source.Id;
            target.ApplicationFeatureId = source.ApplicationFeatureId;
            target.RoleId = source.RoleId;
        }

        public override void ReverseMapToInstance(RoleRightFeatureDTO source, RoleRightFeature target)
        {
            target.Id = source.Id;
            target.ApplicationFeatureId = source.ApplicationFeatureId;
            target.RoleId = source.RoleId;
        }

        #endregion
    }
}
