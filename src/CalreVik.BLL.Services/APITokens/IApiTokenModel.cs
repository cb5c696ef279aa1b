/*
 * Describes an API token model: a nullable id, owning user and name that can be set, plus a
 * read-only action type and nullable creation and expiration dates.
 */
using CalreVik.Contracts.Constants.API;
using System;

namespace CalreVik.BLL.Services.APITokens
{
    public interface IApiTokenModel
    {
        long? TokenId { get; set; }
        long UserId { get; set; }
        string TokenName { get; set; }
        ApiAction Type { get; }
        DateTime? CreationDate { get; }
        DateTime? ExpirationDate { get; }
    }
}
