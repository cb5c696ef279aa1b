/*
 * Issues a signed JWT for a caller whose credentials pass IUserManagementService.IsValidUser.
 * Issuer, audience, signing secret and lifetime come from the TokenManagement options bound at
 * construction. The token carries a single Name claim holding the username.
 */
using CalreVik.Connectivity.Api.Dto;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.Tokens;
using NLog;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text;

namespace CalreVik.Connectivity.Api.Services.Authentication
{
    public class TokenAuthenticationService : ITokenAuthenticationService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IUserManagementService _userManagementService;
        private readonly TokenManagement _tokenManagement;

        public TokenAuthenticationService(IUserManagementService service,
                                          IOptions<TokenManagement> tokenManagement)
        {
            _userManagementService = service;
            _tokenManagement = tokenManagement.Value;
        }

        public bool IsAuthenticated(TokenRequest request, out string token)
        {
            Logger.Info("Attempt to generate authentication token for the requesting user");
            // The out parameter is set before validation so that a failed login still returns an
            // empty string, never an unassigned value.
            token = string.Empty;

            if (!_userManagementService.IsValidUser(request.Username, request.Password))
            {
                return false;
            }

            var claims = new[]
                             {
                                 new Claim(ClaimTypes.Name, request.Username)
                             };

            // The UTF-8 bytes of the configured secret become a symmetric HMAC-SHA256 key, so
            // whatever validates these tokens must be given the same secret.
            var key = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(_tokenManagement.Secret));
            var creds = new SigningCredentials(key, SecurityAlgorithms.HmacSha256);

            // Expiry is the local current time plus AccessExpiration minutes; with
            // AccessExpiration 30, a token issued at 10:00 expires at 10:30.
            var jwtToken = new JwtSecurityToken(
                        _tokenManagement.Issuer,
                        _tokenManagement.Audience,
                        claims,
                        expires: DateTime.Now.AddMinutes(_tokenManagement.AccessExpiration),
                        signingCredentials: creds
                    );

            // WriteToken signs the token and serialises it to the compact header.payload.signature
            // string returned to the caller.
            token = new JwtSecurityTokenHandler().WriteToken(jwtToken);
            Logger.Info("Token created successfully");
            return true;
        }
    }
}
