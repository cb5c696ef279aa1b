/*
 * Exposes a user's basic identity and contact fields, with a default FullName that joins the first
 * and last names with a space.
 */
using CalreVik.BLL.Core.Entities.Abstractions;

namespace CalreVik.BLL.Core.Entities.Users
{
    public interface IUserInfos : IIdentifiable
    {
        string Email { get; set; }
        string Login { get; set; }
        string LastName { get; set; }
        string FirstName { get; set; }
        long? DefaultLanguageId { get; set; }

        public string FullName => FirstName + " " + LastName;
    }
}
