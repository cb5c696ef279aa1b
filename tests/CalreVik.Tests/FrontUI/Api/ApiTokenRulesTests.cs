/*
 * Checks the API token rules on the shared seeded back end: a token the application key cannot
 * read, token names that break the length or character rules, a revoked token whose name is issued
 * again, and the entity's own validity check. Most tests resolve IApiTokenManagementService from
 * the fixture's container. The revocation test builds the service by hand around OwnKeyPair, so
 * the tokens it issues can be read back with the same keys. Because the tests share one database,
 * names are made unique with a GUID.
 */
using System;
using Autofac;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Users;
using CalreVik.Framework.Cryptography;
using CalreVik.Framework.Cryptography.Abstractions;
using CalreVik.Framework.Cryptography.RSA;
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
        /// <summary>
        /// xUnit hands the same fixture to every class of the BackEnd collection, so these tests
        /// run against one seeded back end and see each other's saved tokens.
        /// </summary>
        private readonly BackEndFixture _backEnd;

        public ApiTokenRulesTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public void A_token_the_application_key_cannot_read_is_refused_as_invalid()
        {
            // The token text is not something the key pair can decrypt, so IsValid is expected to
            // stop at the token itself: access is refused and no user is resolved.
            var result = _backEnd.Container.Resolve<IApiTokenManagementService>().IsValid("reporting", "not-a-token", ApiAction.READ, false);

            Assert.True(result.InvalidToken);
            Assert.False(result.Authorized);
            Assert.Null(result.UserId);
        }

        /// <summary>
        /// Each case breaks one rule. An empty name and the 21-character "a-name-longer-than-20"
        /// fail the length check. "with@separator" is 14 characters long but holds '@'.
        /// </summary>
        [Theory]
        [InlineData("", ApiTokenManagementResultEnum.TokenNameInvalidLength)]
        [InlineData("a-name-longer-than-20", ApiTokenManagementResultEnum.TokenNameInvalidLength)]
        [InlineData("with@separator", ApiTokenManagementResultEnum.TokenNameInvalidChar)]
        public void A_token_name_out_of_the_rules_issues_no_token(string name, ApiTokenManagementResultEnum expected)
        {
            var result = _backEnd.Container.Resolve<IApiTokenManagementService>().GenerateApiToken(
                new EncryptApiTokenModel { UserId = 1, TokenName = name, Type = ApiAction.READ });

            Assert.Equal(expected, result.Result);
            Assert.Null(result.Token);
        }

        [Fact]
        public void A_revoked_token_stays_refused_when_a_token_of_the_same_name_is_issued_again()
        {
            // The application's key pair is a placeholder here, so the service signs with a pair of its own.
            var c = _backEnd.Container;
            // Only the RSA service is replaced. The hash, token store, user and setting services
            // come from the container, so the tokens are still saved in the shared database.
            var service = new ApiTokenManagementService(c.Resolve<ICrc32HashService>(), new OwnKeyPair(), c.Resolve<IApiTokenService>(),
                c.Resolve<IUserService>(), c.Resolve<IApplicationSettingService>());
            // "re" plus 12 hex digits makes a 14-character name, inside the 20-character limit
            // that the theory above exercises, and unique per run.
            var name = "re" + Guid.NewGuid().ToString("N").Substring(0, 12);
            // The first token is dated one day before the second, so the two tokens of one name
            // differ in creation date.
            var first = service.GenerateApiToken(new EncryptApiTokenModel { UserId = 1, TokenName = name, Type = ApiAction.READ, CreationDate = DateTime.UtcNow.AddDays(-1) });
            Assert.Equal(ApiTokenManagementResultEnum.AddSuccess, first.Result);
            Assert.True(service.IsValid(name, first.Token, ApiAction.READ, false).Authorized);

            // Revocation goes by the stored token's id, which GenerateApiToken returns on success.
            Assert.Equal(ApiTokenManagementResultEnum.RevokeSuccess, service.RevokeApiToken(first.Id.Value).Result);
            var second = service.GenerateApiToken(new EncryptApiTokenModel { UserId = 1, TokenName = name, Type = ApiAction.READ, CreationDate = DateTime.UtcNow });

            Assert.Equal(ApiTokenManagementResultEnum.AddSuccess, second.Result);
            // Both tokens were made with the same key pair and bear the same name, yet only the
            // revoked one must be refused.
            Assert.False(service.IsValid(name, first.Token, ApiAction.READ, false).Authorized);
            Assert.True(service.IsValid(name, second.Token, ApiAction.READ, false).Authorized);
        }

        [Theory]
        [InlineData(null, true)]
        [InlineData("reporting", false)]
        [InlineData("a-name-longer-than-20", true)]
        public void A_token_without_name_or_creation_date_or_with_a_long_name_is_not_valid(string name, bool withCreationDate)
        {
            // Each case breaks one rule: a missing name, a missing creation date, or a
            // 21-character name. The other fields are valid, so the failure comes from that rule.
            var token = new ApiToken { UserId = 1, TokenName = name, Type = ApiAction.READ, CreationDate = withCreationDate ? DateTime.UtcNow : null };

            Assert.False(token.IsValid());
        }

        /// <summary>
        /// Every encrypt and decrypt call ignores the key and format arguments it is given and uses
        /// the 1024-bit PEM pair generated in the constructor. Whatever the service encrypts, it
        /// can therefore also decrypt.
        /// </summary>
        private sealed class OwnKeyPair : IRSACryptographyService
        {
            private readonly RSACryptographyService _rsa = new RSACryptographyService();
            private readonly RSAKeys _keys;

            public OwnKeyPair()
            {
                _keys = _rsa.GeneratePemKeys(1024);
            }

            public string EncryptText(string text, string publicKey, bool isPemKey) => _rsa.EncryptText(text, _keys.PublicKey, true);
            public string DecryptText(string cypherText, string privateKey, bool isPemKey) => _rsa.DecryptText(cypherText, _keys.PrivateKey, true);
            /// <summary>
            /// Key generation passes through to the real service and leaves the stored pair
            /// untouched.
            /// </summary>
            public RSAKeys GenerateXmlKeys(int keySize = 2048) => _rsa.GenerateXmlKeys(keySize);
            public RSAKeys GeneratePemKeys(int keySize = 2048) => _rsa.GeneratePemKeys(keySize);
            /// <summary>
            /// Private-key encryption and public-key decryption follow the same rule, so the two
            /// directions always match each other.
            /// </summary>
            public string EncryptTextWithPrivate(string text, string privateKey, bool isPemKey) => _rsa.EncryptTextWithPrivate(text, _keys.PrivateKey, true);
            public string DecryptTextWithPublic(string text, string publicKey, bool isPemKey) => _rsa.DecryptTextWithPublic(text, _keys.PublicKey, true);
        }
    }
}
