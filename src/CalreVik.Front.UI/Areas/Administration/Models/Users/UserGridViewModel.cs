/*
 * Row model for the user grid. LoadUser copies the user's identity fields, derives the account
 * state, records whether a picture key exists and keeps the User itself, which ImagePath needs
 * later to ask the picture service for a thumbnail. AccountState and ImagePath are recomputed on
 * every read.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.Security.UserManagement;
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;

namespace CalreVik.Front.UI.Areas.Administration.Models.Users
{
    public class UserGridViewModel
    {
        private readonly IUITranslationProvider _translationProvider;
        private readonly IUserPictureService _userPictureService;
        /// <summary>
        /// Set only by LoadUser; before that, ImagePath would pass null to the picture service if
        /// UserHasImageDefined were true.
        /// </summary>
        private User _user;

        public UserGridViewModel(IUITranslationProvider translationProvider, IUserPictureService userPictureService)
        {
            _translationProvider = translationProvider;
            _userPictureService = userPictureService;
        }

        #region Properties

        public long Id { get; set; }

        public string LastName { get; set; }

        public string FirstName { get; set; }

        public string Login { get; set; }

        public string Email { get; set; }

        public string AccountState
        {
            get
            {
                return EnumTools.GetDescription(AccountStateEnum);
            }
        }

        public AccountStatesEnum AccountStateEnum { get; set; }

        public DateTime? LastConnection { get; set; }

        public string ImagePath 
        { 
            get
            {
                // Returns null when no picture is defined, without calling the picture service.
                if (UserHasImageDefined)
                    return _userPictureService.GetForUser(_user, UserPicturePredefinedFormats.Thumbnail);

                return null;
            }
        }

        /// <summary>
        /// Has a public setter, so it can be set apart from LoadUser, which sets it to whether
        /// PictureKey is non-null.
        /// </summary>
        public bool UserHasImageDefined { get; set; }

        #endregion Properties

        #region Methods

        public void LoadUser(User user)
        {
            // A missing identifier becomes 0.
            Id = user.Id.GetValueOrDefault();
            Login = user.Login;
            LastName = user.LastName;
            FirstName = user.FirstName;
            Email = user.Email;
            LastConnection = user.LastConnection;

            AccountStateEnum = GetUserAccountState(user);
            UserHasImageDefined = user.PictureKey != null;

            _user = user;
        }

        private AccountStatesEnum GetUserAccountState(User user)
        {
            // Uses the entity's IsDeleted flag and checks it before AccountEnabled, so deleted
            // wins over disabled.
            if (user.IsDeleted)
            {
                return AccountStatesEnum.Deleted;
            }

            if (!user.AccountEnabled)
            {
                return AccountStatesEnum.AwaitingValidation;
            }

            return AccountStatesEnum.Enabled;
        }

        #endregion Methods
    }
}
