/*
 * Contract for UserAction entities. It offers reads, synchronous single and list saves, an
 * asynchronous save, and a method that returns model errors for an action before it is saved.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Framework.IoC;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Services.Abstractions
{
    [Contract]
    public interface IUserActionService
    {
        IEnumerable<UserAction> GetAll();
        UserAction GetById(long id, bool allowNonExisting = false);

        void Save(UserAction userAction);
        void SaveList(IList<UserAction> userActions);

        IEnumerable<IEntityModelError> GetViolationsBeforeSave(UserAction userAction);

        /// <summary>
        /// Uses the fully qualified System.Threading.Tasks.Task as its return type, and callers
        /// await that task to observe completion or failure.
        /// </summary>
        System.Threading.Tasks.Task SaveAsync(UserAction userAction);
    }
}
