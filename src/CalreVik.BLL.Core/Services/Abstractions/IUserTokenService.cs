/*
 * Contract for UserToken entities. It offers reads, saves and physical deletes, token generation
 * for a user and a usage string, lookups by token string with and without a date filter, and an
 * API token check that returns a boolean.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Framework.IoC;

namespace CalreVik.BLL.Core.Services.Abstractions
{
    [Contract]
    public interface IUserTokenService
    {
        IEnumerable<UserToken> GetAll();
        /// <summary>
        /// allowNonExisting defaults to true, yet the return type is not marked nullable.
        /// </summary>
        UserToken GetById(long id, bool allowNonExisting = true);

        void Save(UserToken userToken);
        void SaveList(IList<UserToken> userTokens);

        void DeletePhysical(UserToken userToken);
        void DeletePhysical(long userTokenId);
        void DeleteListPhysical(IList<UserToken> userTokens);

        /// <summary>
        /// Returns the generated token as a string, and the tokenUsage string is supplied by the
        /// caller.
        /// </summary>
        string GenerateToken(User user, string tokenUsage);

        IEnumerable<UserToken> GetByToken(string token);
        IEnumerable<UserToken> GetByTokenNoFilterDate(string token);

        bool VerifyApiToken(string token);
    }
}
