/*
 * Sends one mail, built from a MailModel, to a single IUserInfos user.
 */
using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.BLL.Services.Meta.Favorite
{
    public interface IFavoriteMailService
    {
        void SendMail(IUserInfos user, MailModel favoriteMailModel);
    }
}
