/*
 * Records one event by a user, with its type, target object id and time. The acting user is loaded
 * lazily from its id.
 */
using Autofac;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Helpers;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Users
{
    [DebuggerDisplay("UserAction Id={Id}")]
    public class UserAction : IIdentifiable
    {
        public bool IsNew => (Id == null);
        public string PrintableIdentifier => "UserAction:" + (Id.SafeToString("null"));
        public long? Id { get; set; }
        public long UserId { get; set; }
        public string EventType { get; set; }
        public string ObjectId { get; set; }
        public DateTime EventTime { get; set; }
        public User User
        {
            get
            {
                // Each read opens a new lifetime scope from the static container, resolves
                // IUserService and fetches by UserId, so repeated reads repeat the lookup.
                using (var scope = DependencyLocator.Container.BeginLifetimeScope())
                {
                    var domainService = scope.Resolve<IUserService>();
                    return domainService.GetById(UserId);
                }
            }
        }
    }
}
