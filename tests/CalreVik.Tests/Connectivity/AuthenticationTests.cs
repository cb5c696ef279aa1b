/*
 * Tests the connectivity API's token endpoint with the API's own appsettings.json. Controller
 * assembles the controller over UserManagementService and TokenAuthenticationService, with the
 * token settings bound from the "tokenManagement" section. The configured user gets a JWT carrying
 * its name and the API's issuer. A wrong password, or the right password with a different-case
 * user name, returns BadRequest.
 */
using System.IdentityModel.Tokens.Jwt;
using CalreVik.Connectivity.Api.Controllers;
using CalreVik.Connectivity.Api.Dto;
using CalreVik.Connectivity.Api.Services.Authentication;
using CalreVik.Framework.Cryptography;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using Xunit;

namespace CalreVik.Tests.Connectivity
{
    public class AuthenticationTests
    {
        // The connectivity API's own settings file, with the credentials it ships.
        private static AuthenticationController Controller()
        {
            // Walks up from the test output folder until a directory holds the API project's
            // settings file.
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "src/CalreVik.Connectivity.Api", "appsettings.json")))
                dir = dir.Parent;
            var configuration = new ConfigurationBuilder()
                .AddJsonFile(Path.Combine(dir.FullName, "src/CalreVik.Connectivity.Api", "appsettings.json"))
                .Build();
            var tokenManagement = configuration.GetSection("tokenManagement").Get<TokenManagement>();
            // KeyedHashService is passed to the user service, which checks the given password
            // against the configured credentials.
            var users = new UserManagementService(configuration, new KeyedHashService());
            return new AuthenticationController(new TokenAuthenticationService(users, Options.Create(tokenManagement)));
        }

        [Fact]
        public void Sign_in_with_the_configured_credentials_returns_a_token_for_the_user()
        {
            var result = Controller().RequestToken(new TokenRequest { Username = "connectivity", Password = "ChangeMe-Connectivity1" });

            var token = Assert.IsType<OkObjectResult>(result).Value as string;
            var jwt = new JwtSecurityTokenHandler().ReadJwtToken(token);
            // The claim type is the standard name claim URI, matched here by its ending.
            Assert.Equal("connectivity", jwt.Claims.First(c => c.Type.EndsWith("/name")).Value);
            Assert.Equal("CalreVik.Connectivity.Api", jwt.Issuer);
        }

        [Fact]
        public void Sign_in_with_a_wrong_password_is_refused()
        {
            // Only the password differs from the accepted request, and that is enough to be
            // refused.
            var result = Controller().RequestToken(new TokenRequest { Username = "connectivity", Password = "ChangeMe-Connectivity2" });

            Assert.IsType<BadRequestObjectResult>(result);
        }

        [Fact]
        public void Sign_in_with_the_right_password_under_another_name_is_refused()
        {
            // Only the letter case of the user name differs, so the user name comparison is
            // case-sensitive.
            var result = Controller().RequestToken(new TokenRequest { Username = "Connectivity", Password = "ChangeMe-Connectivity1" });

            Assert.IsType<BadRequestObjectResult>(result);
        }
    }
}
