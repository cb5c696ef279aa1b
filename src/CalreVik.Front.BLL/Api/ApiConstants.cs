/*
 * Shared API constants: a page size of 50 items and the header names carrying the API token name,
 * the token value and the language id.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.BLL.Api
{
    public static class ApiConstants
    {
        public const int NumberItemsPerPage = 50;
        public const string ApiTokenNameHeader  = "ApiTokenName";
        public const string ApiTokenValueHeader = "ApiToken";
        public const string LanguageIdHeader    = "LanguageId";
    }
}
