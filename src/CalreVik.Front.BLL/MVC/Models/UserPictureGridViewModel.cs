/*
 * Prepares a user's full name, initials and either a picture or a fallback colour for display in a
 * grid, starting from a user id or from an already loaded user.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;

namespace CalreVik.Front.BLL.MVC.Models
{
    public class UserPictureGridViewModel
    {
        private readonly IUserPictureService _userPictureService;
        public string UserFullName { get; set; }
        public string UserInitial { get; set; }
        public string UserColor { get; set; }
        public string UserPicture { get; set; }


        public UserPictureGridViewModel(long userId, UserPictureFormat pictureFormat, IUserService userService, IUserPictureService userPictureService)
        {
            // The service has to be stored before LoadFormUser runs, since that method calls it.
            _userPictureService = userPictureService;
            var user = userService.GetById(userId);
            LoadFormUser(user, pictureFormat);
        }

        public UserPictureGridViewModel(User user, UserPictureFormat pictureFormat, IUserPictureService userPictureService)
        {
            _userPictureService = userPictureService;
            LoadFormUser(user, pictureFormat);
        }

        private void LoadFormUser(User user, UserPictureFormat pictureFormat)
        {
            // An unknown user leaves every display property null.
            if (user == null) return;

            UserFullName = user.FullName;
            // Takes the first letter of the first and last name, upper-cased, skipping empty
            // parts: names starting with j and d give "JD", and a user with only a first name gets
            // a single letter.
            UserInitial = (string.IsNullOrEmpty(user.FirstName) ? "" : user.FirstName.Substring(0, 1).ToUpper()) + (string.IsNullOrEmpty(user.LastName) ? "" : user.LastName.Substring(0, 1).ToUpper());
            var userPicture = _userPictureService.GetForUser(user, pictureFormat);

            // Exactly one of UserPicture or UserColor is filled by this method.
            if (userPicture != null)
            {
                UserPicture = userPicture;
            }
            else
            {
                UserColor = _userPictureService.GetDefaultColorForUser(user);
            }
        }
    }
}
