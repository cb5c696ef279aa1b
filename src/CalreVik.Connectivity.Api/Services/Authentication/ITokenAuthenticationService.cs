/*
 * Contract for checking a token request and returning the issued token.
 */
using CalreVik.Connectivity.Api.Dto;

namespace CalreVik.Connectivity.Api.Services.Authentication
{
    public interface ITokenAuthenticationService
    {
        bool IsAuthenticated(TokenRequest request, out string token);
    }
}
