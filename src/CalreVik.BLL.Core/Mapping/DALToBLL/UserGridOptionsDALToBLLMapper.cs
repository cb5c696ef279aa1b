/*
 * Converts user grid option records into UserGridOption entities and back. The metadata type,
 * language, domain, user and parameters are copied as they are in both directions. The mapper has
 * no dependencies and performs no validation.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Mapper for DAL -> BLL conversion of <see cref="UserGridOptionsRecord"/>
    /// </summary>
    public class UserGridOptionsDALToBLLMapper : BaseMapper<UserGridOptionsRecord, UserGridOption>
    {
        /// <inheritdoc/>
        public override UserGridOption Map(UserGridOptionsRecord source)
        {
            var target = new UserGridOption();
            MapToInstance(source, target);
            return target;
        }

        /// <inheritdoc/>
        public override UserGridOptionsRecord ReverseMap(UserGridOption source)
        {
            var target = new UserGridOptionsRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        /// <inheritdoc/>
        public override void MapToInstance(UserGridOptionsRecord source, UserGridOption target)
        {
            // Every other field is copied as is; only the key is renamed, from UserGridOptionId to
            // Id.
            target.Id = source.UserGridOptionId;
            target.MetadataTypeId = source.MetadataTypeId;
            target.LanguageId = source.LanguageId;
            target.DomainId = source.DomainId;
            target.UserId = source.UserId;
            // Parameters passes straight through with no parsing or checking, so whatever the
            // record holds reaches the entity unchanged.
            target.Parameters = source.Parameters;
        }

        /// <inheritdoc/>
        public override void ReverseMapToInstance(UserGridOption source, UserGridOptionsRecord target)
        {
            // The id is written only when the entity has one, so a new option leaves the record's
            // key unset.
            if (source.Id.HasValue)
            {
                target.UserGridOptionId = source.Id.Value;
            }

            target.MetadataTypeId = source.MetadataTypeId;
            target.LanguageId = source.LanguageId;
            target.DomainId = source.DomainId;
            target.UserId = source.UserId;
            target.Parameters = source.Parameters;
        }
    }
}
