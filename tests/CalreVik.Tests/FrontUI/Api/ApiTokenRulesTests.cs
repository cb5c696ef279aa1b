/*
 * Calls the token service the API actions rely on, resolved from the shared seeded container:
 * validating a token string the application key cannot read, and the name rules that stop
 * GenerateApiToken from issuing a token.
 */
using Autofac;
using CalreVik.BLL.Services.APITokens;
using CalreVik.Contracts.Constants.API;
using CalreVik.Tests.Database;
using Xunit;

namespace CalreVik.Tests.FrontUI.Api
{
    /// <summary>
    /// The token rules every REST API action starts with (ApiControllerBase.CheckAccessToken hands the
    /// headers to IApiTokenManagementService.IsValid), on the seeded back end.
    /// </summary>
    [Collection("BackEnd")]
    public class ApiTokenRulesTests
    {
        private readonly BackEndFixture _backEnd;

        public ApiTokenRulesTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public void A_token_the_application_key_cannot_read_is_refused_as_invalid()
        {
            var result = _backEnd.Container.Resolve<IApiTokenManagementService>().IsValid("reporting", "not-a-token", ApiAction.READ, false);

            // The token itself is flagged invalid, not merely unauthorized, and no user is
            // attached to the result.
            Assert.True(result.InvalidToken);
            Assert.False(result.Authorized);
            Assert.Null(result.UserId);
        }

        /// <summary>
        /// The empty name and the 21-character name both fail on length, so the allowed length
        /// stops at 20 or below; the @ fails as a forbidden character.
        /// </summary>
        [Theory]
        [InlineData("", ApiTokenManagementResultEnum.TokenNameInvalidLength)]
        [InlineData("a-name-longer-than-20", ApiTokenManagementResultEnum.TokenNameInvalidLength)]
        [InlineData("with@separator", ApiTokenManagementResultEnum.TokenNameInvalidChar)]
        public void A_token_name_out_of_the_rules_issues_no_token(string name, ApiTokenManagementResultEnum expected)
        {
            var result = _backEnd.Container.Resolve<IApiTokenManagementService>().GenerateApiToken(
                new EncryptApiTokenModel { UserId = 1, TokenName = name, Type = ApiAction.READ });

            // A refused name yields only the result code; Token stays null.
            Assert.Equal(expected, result.Result);
            Assert.Null(result.Token);
        }
    }
}
