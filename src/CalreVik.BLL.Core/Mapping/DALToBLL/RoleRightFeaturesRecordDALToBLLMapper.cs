/*
 * Converts between RoleRightFeaturesRecord and RoleRightFeature, the pairing of a role id with an
 * application feature id. Map and ReverseMap build an empty target and delegate to the *ToInstance
 * method for that direction, so each field list is kept in one place.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Maps RoleRightFeaturesRecord rows to RoleRightFeature entities and back.
    /// </summary>
    public class RoleRightFeaturesRecordDALToBLLMapper : BaseMapper<RoleRightFeaturesRecord, RoleRightFeature>
    {

        public override RoleRightFeature Map(RoleRightFeaturesRecord source)
        {
            var target = new RoleRightFeature();
            MapToInstance(source, target);
            return target;
        }

        public override RoleRightFeaturesRecord ReverseMap(RoleRightFeature source)
        {
            var target = new RoleRightFeaturesRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(RoleRightFeaturesRecord source, RoleRightFeature target)
        {
            target.Id = source.RoleRightFeatureId;
            target.ApplicationFeatureId = source.ApplicationFeatureId;
            target.RoleId = source.RoleId;
        }

        public override void ReverseMapToInstance(RoleRightFeature source, RoleRightFeaturesRecord target)
        {
            // Only an entity that already has an Id sets the record key; otherwise the record's
            // existing key stays in place, which is the default for a fresh record.
            if (source.Id.HasValue)
            {
                target.RoleRightFeatureId = source.Id.Value;
            }

            target.ApplicationFeatureId = source.ApplicationFeatureId;
            target.RoleId = source.RoleId;
        }
    }
}
