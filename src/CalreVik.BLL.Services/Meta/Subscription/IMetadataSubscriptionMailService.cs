/*
 * Contract that builds an email string from a user and a MailModel, then sends it.
 */
using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.BLL.Services.Meta.Subscription
{
    public interface IMetadataSubscriptionMailService
    {
        string CreateEmail(IUserInfos user, MailModel subscriptionsMailModel);
        bool SendEmail();
    }
}
