using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.Front.BLL.Security.UserManagement
{
    /// <summary>
    /// Self evaluated relevant bean containing the desired state of operation (ok / ko + resultEnum ) for user operation
    /// and also some additional relevant objects (i.e. "Conflicting User" when the login already exists) 
    /// </summary>
    public class UserOperationResult
    {
        /// <summary>
        /// User is null for validation failures and for batch updates, while single-user operations
        /// return the affected user. SaveUser fills ConflictingUser only for LoginAlreadyExists.
        /// </summary>
        public UserOperationResult(RegistrationResultEnum result, User user = null)
        {
            this.Result = result;
            User = user;
        }

        public User User { get; }

        /// <summary>
        /// Conflicting user when the Login already exists (when registering new user), or supplied user is linked to another ADUser (existing AD User from another OrgUnit)
        /// </summary>
        public User ConflictingUser { get; internal set; }

        /// <summary>
        /// Only this result can evaluate to TRUE. Any other result is codified just by its name and its value must tell if there is an error or not.
        /// All errors are exceptions.
        /// </summary>
        public RegistrationResultEnum Result { get; }
    }
}
