/*
 * Models a user account: identity and contact fields, a password hash, an enabled flag, group
 * memberships, roles, and a settings collection bound to the user. The default language and the
 * typed settings are reached through properties that call services or build wrappers when read.
 * Validation requires a language id and non-blank first name, last name, login, password hash and
 * email.
 */
using Autofac;
using CalreVik.BLL.Core.Collections.Settings;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Entities.Users.UserSettings;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using Newtonsoft.Json;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Users
{
    [DebuggerDisplay("User Id={Id}")]
    public class User : TrackableElement<User>, IValidatable, ILogicalDelete, IUserExtendedInfos
    {
        private UserSettingObject? _userSettingObject = null;
        /// <summary>
        /// Creates the settings collection bound to this user and an empty membership list.
        /// UserRoles is not set here and stays null until it is assigned internally.
        /// </summary>
        public User()
        {
            SettingsCollection = new UserSettingsCollection(this);
            UserInUserGroups = new List<UserInUserGroup>();
        }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        /// <summary>
        /// Null parts concatenate as empty: FirstName "Ann" with a null LastName gives "Ann ".
        /// </summary>
        public string FullName => FirstName + " " + LastName;
        public string Login { get; set; }
        public string PasswordHash { get; set; }
        public string Email { get; set; }
        public DateTime? LastConnection { get; set; }
        public bool AccountEnabled { get; set; }
        public long? DefaultLanguageId { get; set; }
        public string PictureKey { get; set; }
        public bool VisibleForCustomer { get; set; }
        public ICollection<UserInUserGroup> UserInUserGroups { get; internal set; }
        public List<UserRole> UserRoles { get; internal set; }
        public Language? DefaultLanguage
        {
            get
            {
                // With no language id, this returns null without touching the container. Otherwise
                // each read opens a fresh Autofac lifetime scope from the static container,
                // resolves ILanguageService, and disposes the scope as the getter returns.
                if (DefaultLanguageId == null)
                    return null;
                using (var scope = DependencyLocator.Container.BeginLifetimeScope())
                {
                    var languageService = scope.Resolve<ILanguageService>();
                    return languageService.GetById((long)DefaultLanguageId!);
                }

            }
        }

        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null)
                throw new NullReferenceException("modelAnomalyFactory");

            // Each missing or blank field adds its own error, so a user with only a language id
            // set yields five errors. Whitespace-only strings count as blank.
            if (!DefaultLanguageId.HasValue)
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.Invalid, "DefaultLanguageId");
            if (string.IsNullOrWhiteSpace(FirstName))
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.NullOrEmpty, "FirstName");
            if (string.IsNullOrWhiteSpace(LastName))
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.NullOrEmpty, "LastName");
            if (string.IsNullOrWhiteSpace(Login))
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.NullOrEmpty, "Login");
            if (string.IsNullOrWhiteSpace(PasswordHash))
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.NullOrEmpty, "PasswordHash");
            if (string.IsNullOrWhiteSpace(this.Email))
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.NullOrEmpty, "Email");
        }
        public bool IsValid()
        {
            IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();
            return !(Validate(factory).Any());
        }
        /// <summary>
        /// Shared with the UserSettingObject built in UserSettings, so both see the same stored
        /// settings.
        /// </summary>
        internal UserSettingsCollection SettingsCollection { get; }

        /// <summary>
        ///     Retrieves all 'regular' user setting and provide an object wrapper to support typed manipulations
        /// </summary>
        [JsonIgnore]
        public UserSettingObject UserSettings
        {
            get
            {
                // Built on the first read and cached, so later reads return the same wrapper over
                // SettingsCollection.
                if (this._userSettingObject == null)
                {
                    this._userSettingObject =
                        new UserSettingObject(this.SettingsCollection);
                }

                return this._userSettingObject;
            }
        }
    }
}
