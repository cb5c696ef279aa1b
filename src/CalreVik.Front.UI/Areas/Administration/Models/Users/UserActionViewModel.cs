/*
 * Form model for viewing and editing one user. LoadUserAction fills it from a User entity with the
 * picture and user services given to the two-argument constructor, then derives the account state,
 * its label and IsDeleted. The account state is kept twice, as the loaded PreviousAccountState and
 * the editable AccountState, both stored as the enum's integer text and read back through the enum
 * properties. IsAnActivation compares the two states. The parameterless constructor only prepares
 * empty lists and settings and leaves both services null.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.Security.UserManagement;
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Areas.Administration.Models.Users
{
    public class UserActionViewModel : CalreVikViewModelBase, IUserRegistrationInfos
    {
        #region Variables

        /// <summary>
        /// Filled only by LoadAccountStateLabel; stays empty while no account state is set.
        /// </summary>
        [LocalizedDisplayName("UI.Administration.UsersAction", "labelForUserAccountState")]
        public string AccountStateLabel { get; set; } = string.Empty;

        /// <summary>
        /// Set only by the two-argument constructor; LoadUserAction uses both, so it throws
        /// NullReferenceException on an instance built with the parameterless constructor.
        /// </summary>
        private readonly IUserPictureService _userPictureService;
        private readonly IUserService _userService;

        #endregion Variables

        #region Cstr

        /// <summary>
        /// Starts both option lists empty and the settings as a new UserSettingsViewModel, so none
        /// of them is null before loading.
        /// </summary>
        public UserActionViewModel()
        {
            AccountStates = new List<SelectListItem>();
            AvailableDomains = new List<SelectListItem>();
            UserSettings = new UserSettingsViewModel();
        }

        /// <summary>
        /// Chains to this() so the lists and settings are prepared before the services are stored.
        /// </summary>
        public UserActionViewModel(IUserPictureService userPictureService, IUserService userService) : this()
        {
            _userPictureService = userPictureService;
            _userService = userService;
        }

        #endregion Cstr

        #region Methods

        /// <summary>
        /// Charge les informations d'un utilisateur existant
        /// </summary>
        /// <param name="user"></param>
        public void LoadUserAction(User user)
        {
            // A user without an identifier loads as 0, not null, so IsNew reports false after
            // loading.
            Id = user.Id ?? 0;
            Login = user.Login;
            LastName = user.LastName;
            FirstName = user.FirstName;
            Email = user.Email;
            // Uses the current culture's general date and time pattern; a missing last connection
            // leaves null.
            LastConnection = user.LastConnection?.ToString("G");
            ImagePath = _userPictureService.GetForUser(user, UserPicturePredefinedFormats.Medium);

            // Both states start equal, so IsAnActivation stays false until the form changes
            // AccountState.
            PreviousAccountStateEnum = GetUserAccountState(user);
            AccountStateEnum = PreviousAccountStateEnum;

            // Must run after AccountStateEnum is set, because the label is read from it.
            LoadAccountStateLabel();

            #region ET1-1879

            Language = user.DefaultLanguage?.NativeName;
            DefaultLanguageId = user.DefaultLanguageId;

            #endregion ET1-1879

            IsDeleted = AccountStateEnum == AccountStatesEnum.Deleted;
            // The null-conditional chain yields null when CreationTime is missing; otherwise only
            // the first ten characters of the culture-formatted general date and time string are
            // kept.
            CreationDate = user.CreationTime?.ToString("G").Substring(0, 10);

            // Looks up the creator only when a creating user is recorded; otherwise the creator
            // name is an empty string.
            if (user.CreationUserId.HasValue)
            {
                var creator = _userService.GetById(user.CreationUserId.Value, false);
                CreatorFullName = UserHelper.GetFullName(creator);
            }
            else
                CreatorFullName = "";
        }

        /// <summary>
        /// Charge le label de l'état du compte
        /// </summary>
        public void LoadAccountStateLabel()
        {
            // Without a state the label keeps its earlier value instead of being cleared.
            if (AccountStateEnum.HasValue)
            {
                AccountStateLabel = EnumTools.GetDescription(AccountStateEnum.Value);
            }
        }

        /// <summary>
        /// Renvoi le statut du compte
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public AccountStatesEnum GetUserAccountState(User user)
        {
            // Deletion is checked first, so a deleted user whose account is also disabled reports
            // Deleted, not AwaitingValidation.
            if (user.DeleteTime != null)
            {
                return AccountStatesEnum.Deleted;
            }

            if (!user.AccountEnabled)
            {
                return AccountStatesEnum.AwaitingValidation;
            }

            return AccountStatesEnum.Enabled;
        }

        /// <summary>
        /// Indique si l'action correspond à l'activation de l'utilisateur
        /// </summary>
        /// <returns>True the action is an activation action, False otherwise.</returns>
        public bool IsAnActivation()
        {
            // Example: loaded AwaitingValidation and posted Enabled gives true; loaded Enabled and
            // posted Enabled gives false, as does any change to another state.
            return PreviousAccountStateEnum != AccountStateEnum && AccountStateEnum == AccountStatesEnum.Enabled;
        }
        #endregion Methods

        #region Properties

        public long? Id { get; set; }

        public bool IsNew
        {
            get
            {
                return !Id.HasValue;
            }
        }

        public string PrintableIdentifier
        {
            get
            {
                // A null Id prints as nothing, which gives just "UserActionViewModel:".
                return "UserActionViewModel:" + Id.ToString();
            }
        }

        /// <summary>
        /// Compares the login with "Admin" ignoring case, so "ADMIN" and "admin" also count; a null
        /// login is never admin.
        /// </summary>
        public bool IsAdmin
        {
            get
            {
                if (Login == null)
                {
                    return false;
                }

                return Login.Equals("Admin", StringComparison.InvariantCultureIgnoreCase);
            }
        }

        #region User informations

        [LocalizedDisplayName("UI.Administration.UsersAction", "labelForUserLastName")]
        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        public string? LastName { get; set; }

        [LocalizedDisplayName("UI.Administration.UsersAction", "labelForUserFirstName")]
        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        public string? FirstName { get; set; }

        #region ET1-1879

        [LocalizedDisplayName("UI.Administration.UsersAction", "labelForLanguage")]
        public long? DefaultLanguageId { get; set; }

        public IEnumerable<SelectListItem>? Languages { get; set; }

        /// <summary>
        /// Holds the native name of the loaded default language, or null when the user has none.
        /// </summary>
        [LocalizedDisplayName("UI.Administration.UsersAction", "labelForLanguage")]
        public string Language { get; set; }

        #endregion ET1-1879

        [LocalizedDisplayName("UI.Administration.UsersAction", "labelForUserLogin")]
        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        public string Login { get; set; }

        
        [EmailAddress]
        [LocalizedDisplayName("UI.Administration.UsersAction", "labelForUserEmailAdress")]
        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        public string? Email { get; set; }

        [LocalizedDisplayName("UI.Administration.UsersAction", "labelForUserLastConnection")]
        public string? LastConnection { get; set; }

        public string ImagePath { get; set; }

        [LocalizedDisplayName("UI.Administration.UsersAction", "labelForUserPassword")]
        public string? ClearPassword { get; set; }

        [LocalizedDisplayName("UI.Administration.UsersAction", "labelForIsUserLdap")]
        public bool IsLdapUser { get; set; }

        /// <summary>
        /// Typed as the interface, but both constructors set it to a UserSettingsViewModel.
        /// </summary>
        public IUserRegistrationSettings UserSettings { get; set; }

        public IEnumerable<SelectListItem> AccountStates { get; set; }

        [LocalizedDisplayName("UI.Administration.UsersAction", "labelForUserAccountState")]
        public string? AccountState { get; set; }

        /// <summary>
        /// Holds the loaded state as the enum's integer text, the same encoding AccountState uses.
        /// </summary>
        public string PreviousAccountState { get; set; }

        public AccountStatesEnum? AccountStateEnum
        {
            get
            {
                // A null AccountState reads as no state; any other text is passed to
                // EnumTools.Parse.
                return AccountState == null ? null : EnumTools.Parse<AccountStatesEnum>(AccountState);
            }
            set
            {
                // Assigning null is ignored and keeps the current text; a value is stored as its
                // integer, not its name.
                if (value.HasValue)
                {
                    AccountState = ((int)(value.Value)).ToString();
                }
            }
        }

        public AccountStatesEnum? PreviousAccountStateEnum
        {
            get
            {
                return PreviousAccountState == null ? null : EnumTools.Parse<AccountStatesEnum>(PreviousAccountState);
            }
            set
            {
                if (value.HasValue)
                {
                    PreviousAccountState = ((int)value.Value).ToString();
                }
            }
        }

        public bool IsDeleted { get; set; }

        public IEnumerable<IFormFile>? UserPicture { get; set; }

        public IEnumerable<SelectListItem>? AvailableDomains { get; set; }

        public string CreatorFullName { get; set; }

        public string CreationDate { get; set; }

        #endregion User informations

        #endregion Properties
    }
}
