/*
 * Converts API tokens between ApiTokensRecord, which stores the action type as text, and ApiToken,
 * which holds it as an ApiAction enum. Writing fills in missing creation and expiration dates and
 * writes them back to the entity as well.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Contracts.Constants.API;
using CalreVik.DAL.Model;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Users
{
  public class ApiTokensRecordDALToBLLMapper : BaseMapper<ApiTokensRecord, ApiToken>
  {
    public override ApiToken Map(ApiTokensRecord source)
    {
      var result = new ApiToken();

      MapToInstance(source, result);

      return result;
    }

    public override ApiTokensRecord ReverseMap(ApiToken source)
    {
      var result = new ApiTokensRecord();

      ReverseMapToInstance(source, result);

      return result;
    }

    public override void MapToInstance(ApiTokensRecord source, ApiToken target)
    {
      target.Id = source.TokenId;
      target.UserId = source.UserId;
      target.TokenName = source.TokenName;
      // Text that TryParse cannot read, null included, gives default(ApiAction), the enum's zero
      // value, instead of an error; this overload is case-sensitive.
      Enum.TryParse<ApiAction>(source.Type, out var actionTypeResult);
      target.Type = actionTypeResult;
      target.ExpirationDate = source.ExpirationDate;
      target.CreationDate = source.CreationDate;
      target.Revoked = source.Revoked;
      target.ExtensionUsage = source.ExtensionUsage;
    }

    public override void ReverseMapToInstance(ApiToken source, ApiTokensRecord target)
    {
      // Taken once, so that a defaulted creation date uses this single instant.
      var utcNow = DateTime.UtcNow;
      if (source.Id.HasValue)
      {
        target.TokenId = source.Id.Value;
      }

      target.UserId = source.UserId;
      target.TokenName = source.TokenName;
      target.Type = source.Type.ToString();
      target.Revoked = source.Revoked;
      target.ExtensionUsage = source.ExtensionUsage;
      source.CreationDate = target.CreationDate = source.CreationDate.GetValueOrDefault(utcNow);
      // Depends on the line above having already written CreationDate back to source, which is why
      // .Value cannot fail here. A missing expiration becomes the creation date plus two years for
      // ordinary tokens, and DateTime.MaxValue for extension tokens.
      source.ExpirationDate = target.ExpirationDate = source.ExpirationDate ?? (!source.ExtensionUsage ? source.CreationDate.Value.AddYears(2) : DateTime.MaxValue);
    }
  }
}
