/*
 * Converts API token records between the ApiToken entity and ApiTokenDTO in both directions. Map
 * and ReverseMap create an empty target and delegate to the matching ToInstance method.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Contracts.DTO.Tokens;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Users
{
    public class ApiTokenBLLToDTOMapper : BaseMapper<ApiToken, ApiTokenDTO>
    {
        public override ApiTokenDTO Map(ApiToken source)
        {
            var target = new ApiTokenDTO();

            MapToInstance(source, target);

            return target;
        }

        public override ApiToken ReverseMap(ApiTokenDTO source)
        {
            var target = new ApiToken();

            ReverseMapToInstance(source, target);

            return target;
        }

        public override void MapToInstance(ApiToken source, ApiTokenDTO target)
        {
            // Only these seven properties cross over: id, user id, token name, type, creation and
            // expiration dates, and the Revoked flag. Anything else on either class keeps its
            // default on a freshly created target.
            target.Id = source.Id;
            target.UserId = source.UserId;
            target.TokenName = source.TokenName;
            target.Type = source.Type;
            target.CreationDate = source.CreationDate;
            target.ExpirationDate = source.ExpirationDate;
            target.Revoked = source.Revoked;
        }

        public override void ReverseMapToInstance(ApiTokenDTO source, ApiToken target)
        {
            // Revoked is copied back as given, so a DTO can set an existing entity to revoked or
            // not revoked.
            target.Id = source.Id;
            target.UserId = source.UserId;
            target.TokenName = source.TokenName;
            target.Type = source.Type;
            target.CreationDate = source.CreationDate;
            target.ExpirationDate = source.ExpirationDate;
            target.Revoked = source.Revoked;
        }
    }
}
