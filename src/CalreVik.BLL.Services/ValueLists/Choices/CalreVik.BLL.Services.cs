namespace CalreVik.BLL.Services.ValueLists.Choices
{
    // This class keeps information result of user action on VL choices
    using CalreVik.BLL.Core.Entities.ValueLists;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// This class keeps information result of user action on VL choices.
    /// </summary>
    public class ValueListChoicesResult
    {
        /// <summary>
        /// Label texts for the choice the action touched, passed back to the caller together with
        /// the choice.
        /// </summary>
        public string LabelName { get; set; }
        public string LabelDescription { get; set; }
        public ValueListChoice ValueListChoice { get; set; }
        /// <summary>
        /// Set when the action removed a choice, since the choice object itself is then no longer
        /// available.
        /// </summary>
        public long ValueListChoiceIdDeleted { get; set; }
        public ValueListChoicesResultEnum ValueListChoicesResultEnum { get; set; }
    }
}
namespace CalreVik.BLL.Services.UserSettings
{
    using CalreVik.BLL.Core.Authentication;
    using CalreVik.BLL.Core.Entities.Settings.Abstractions;
    using CalreVik.BLL.Core.Entities.Users.UserSettings;
    using CalreVik.BLL.Core.Services.Abstractions.Settings;
    using NLog;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection.Metadata.Ecma335;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using CalreVik.BLL.Core.Entities.Users;
    using CalreVik.BLL.Core.Entities;

    /// <summary>
    /// This class contains all business and validation logic for managing user settings.
    /// </summary>
    public class UserSettingsServiceManagement : IUserSettingsServiceManagement
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IUserSettingService _userSettingService;
        private readonly ISettingDefinitionService _settingDefinitionService;
        private readonly ISettingUsageService _settingUsageService;
        private readonly INavigationContextManager _navigationContextManager;

        public UserSettingsServiceManagement(IUserSettingService userSettingService, ISettingDefinitionService settingDefinitionService, ISettingUsageService settingUsageService, INavigationContextManager navigationContextManager)
        {
            _userSettingService = userSettingService;
            _settingDefinitionService = settingDefinitionService;
            _settingUsageService = settingUsageService;
            _navigationContextManager = navigationContextManager;
        }

        public UserSettingsServiceResult Delete(long settingDefinitionId, long userId)
        {
            UserSettingsServiceResult result = new UserSettingsServiceResult();

            try
            {
                // The definition is attached to the result even when no user setting exists, so
                // callers can report which setting was meant.
                ISettingDefinition settingDefinition = _settingDefinitionService.GetById(settingDefinitionId, false, false);
                result.SettingDefinition = settingDefinition;

                // Only the first matching setting is deleted. Any further duplicates stay.
                UserSetting userSetting = _userSettingService.GetForUser(userId).FirstOrDefault(setting => setting.SettingDefinitionId == settingDefinitionId);
                if (userSetting == null)
                {
                    result.ResultEnum = UserSettingServiceManagementResultEnum.NotExist;
                }
                else
                {
                    _userSettingService.DeletePhysical(userSetting);
                    result.ResultEnum = UserSettingServiceManagementResultEnum.SuccessDelete;
                }
            }
            // Top level catch
            catch (Exception exc)
            {
                // ResultEnum is left at its default here, so a failed delete is reported with that
                // value, not with Error.
                Logger.Error(exc, $"Not possible deleteuser setting for user id:{userId}");
            }

            return result;
        }
        /// <summary>
        /// Creates or updates user setting which is identified by setting definition and user.
        /// It tries to search exists user setting using given setting definition id and user id.
        /// In Case not found new user setting is created.
        /// </summary>
        /// <param name="value">Value to set for user setting.</param>
        /// <param name="settingDefinitionId">Setting definition id.</param>
        /// <param name="userId">Id of the user the user setting should be stored for.</param>
        public UserSettingsServiceResult Save(string value, long settingDefinitionId, long userId)
        {
            UserSettingsServiceResult result = new UserSettingsServiceResult();

            try
            {
                ISettingDefinition settingDefinition = _settingDefinitionService.GetById(settingDefinitionId, true, false);
                result.SettingDefinition = settingDefinition;

                if (settingDefinition == null)
                {
                    // Thrown only to reach the catch below, which turns it into ResultEnum Error.
                    throw new ArgumentException("not possible find setting definition for update or create user setting");
                }

                // Only the first matching setting is used, so one setting per user and definition
                // is assumed.
                UserSetting theSetting = _userSettingService.GetForUser(userId).FirstOrDefault(setting => setting.SettingDefinitionId == settingDefinition.Id);
                if (theSetting == null)
                {
                    // A new setting gets its user and definition before SetValue, which may rely
                    // on the definition to read or convert the value.
                    theSetting = new UserSetting(_settingDefinitionService);
                    theSetting.UserId = userId;
                    theSetting.SettingDefinitionId = settingDefinition.Id;
                    result.ResultEnum = UserSettingServiceManagementResultEnum.CreateSuccess;
                }
                else
                {
                    result.ResultEnum = UserSettingServiceManagementResultEnum.UpdateSuccess;
                }

                theSetting.SetValue(value);
                _userSettingService.Save(theSetting);
                // Read after Save so that a newly created setting returns its assigned Id.
                result.UserSettingId = theSetting.Id;
            }
            // Top level catch
            catch (Exception e)
            {
                result.ResultEnum = UserSettingServiceManagementResultEnum.Error;
                Logger.Error(e, "Not possible create or update user setting");
                // Exception is suppressed here and <see cref="UserSettingsServiceResult.ResultEnum"/>
                // is used to indicate results anyway. Caller can check for it and make reactions.
            }

            return result;
        }

        public UserSettingsServiceResult SaveUtcTimezone(long userId)
        {
            var userSettings = _settingUsageService.GetByName("UserSettings");
            ISettingDefinition settingDefinition = _settingDefinitionService.GetByKey("Usr_SelectedTimeZone", userSettings);
            // The time zone is stored as the system identifier of UTC. The call throws if the
            // definition has no Id.
            return this.Save(TimeZoneInfo.Utc.Id, settingDefinition.Id.Value, userId);
        }


        public void DeleteDefaultStartPageSettingsForUser(IUserExtendedInfos user)
        {
            var userSettings = _settingUsageService.GetByName("UserSettings");

            ISettingDefinition settingDefinition = _settingDefinitionService.GetByKey("Usr_SelectedStartPage", userSettings);
            // Start page and its parameter are deleted as a pair, so that no parameter is left
            // without a page. Each Delete catches its own errors, so the second runs even if the
            // first fails.
            this.Delete(settingDefinition.Id.Value, user.Id.Value);

            ISettingDefinition settingParameters = _settingDefinitionService.GetByKey("Usr_SelectedStartPageParameter", userSettings);
            this.Delete(settingParameters.Id.Value, user.Id.Value);

            // The cached navigation values are cleared even when nothing was stored, so the
            // current session stops using the old start page.
            _navigationContextManager.StartPageId = null;
            _navigationContextManager.StartPageParameter = null;
        }
    }
}
namespace CalreVik.BLL.Services.UserSettings
{
    using CalreVik.BLL.Core.Entities.Settings.Abstractions;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// This class keeps information result of setting user setting
    /// </summary>
    public   class UserSettingsServiceResult 
    {  

        public UserSettingServiceManagementResultEnum ResultEnum { get; set; }

        public long? UserSettingId { get; set; }

        public ISettingDefinition SettingDefinition { get; set; }

        /// <summary>
        /// Indication of success
        /// </summary>
        public bool IsSuccess => ResultEnum == UserSettingServiceManagementResultEnum.CreateSuccess ||
                         ResultEnum == UserSettingServiceManagementResultEnum.UpdateSuccess ||
                         ResultEnum == UserSettingServiceManagementResultEnum.SuccessDelete;
    }
}
namespace CalreVik.BLL.Services.UserSearch
{
    using CalreVik.BLL.Core.Entities.Users.UserSettings;
    using CalreVik.BLL.Core.Entities.Users;
    using CalreVik.BLL.Core.Services.Abstractions;
    using CalreVik.Framework.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Linq.Expressions;

    /// <summary>
    /// Implements user search module with separating functionality with different search approaches
    /// </summary>
    public class UserSearchService : IUserSearchService
    {
        /// <summary>
        /// Invariant culture keeps results the same whatever the culture of the server thread.
        /// </summary>
        private static readonly CompareInfo CompareInfo = CultureInfo.InvariantCulture.CompareInfo;

        private static readonly Dictionary<UserSearchableColumnsEnum, Func<User, string>> CriteriaToFieldsDictionary = new Dictionary<UserSearchableColumnsEnum, Func<User, string>>()
        {
            { UserSearchableColumnsEnum.Email, u => u.Email},
            { UserSearchableColumnsEnum.Login, u => u.Login},
            { UserSearchableColumnsEnum.FirstName, u => u.FirstName},
            { UserSearchableColumnsEnum.LastName, u => u.LastName}
        };

        private readonly IUserService _userService;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserSearchService"/> class.
        /// </summary>
        public UserSearchService(IUserService userService)
        {
            _userService = userService;
        }

        /// <summary>
        /// Search users by complete FullName
        /// Since FullName is result of concatanation of firstname and lastname we could only match exactly one record
        /// Load entire collection of users, then simply compare FullName with given parameter(ignore case and any diacretic marks.).
        /// This is much more orientated to performance as loading entire collection is allmost unavoidable. This way we can work with cached collection.
        /// </summary>
        /// <param name="fullname">Full name of the user to search.</param>
        /// <returns>Collection of users that satisfy search criteria.</returns>
        public IEnumerable<User> SearchByFullName(string fullname, bool withLogin)
        {
            // If search by login
            if (withLogin && fullname.Split(" ").Length > 1)
            {
                // A login is one token, so any text containing a space can never match it and is
                // rejected instead of returning nothing.
                throw new InvalidOperationException("When searching by login, only one name is allowed");
            }

            // Return filtered collection
            return _userService.GetAll().Where(u => CompareInfo.Compare(withLogin == true ? u.Login : u.FullName, fullname,
                    CompareOptions.IgnoreNonSpace | // Ignore diacretic marks
                    CompareOptions.IgnoreCase |    // Ignore Cases
                    CompareOptions.IgnoreSymbols) // Ignore symbols
                    == 0); // means equals.
        }

        /// <summary>
        /// Search users by any of supplied criteria
        /// Since FullName is result of concatanation of firstname and lastname we could only match exactly one record
        /// Load entire collection of users, then simply compare requested columns with search expression
        /// This is much more orientated to perform as loading entire collection is allmost unavoidable. This way we can work with cached collection.
        /// </summary>
        /// <param name="text">Criteria to search on.</param>
        /// <param name="columns">Columns to search.</param>
        /// <param name="minimalLength">Limits criteria length to avoid too simple queries.</param>
        /// <returns>Collection of users that satisfy search criteria.</returns>
        public IEnumerable<User> SearchByText(string text, UserSearchableColumnsEnum columns, long minimalLength)
        {
            // Validity check
            if (string.IsNullOrWhiteSpace(text) || text.Trim().Length < minimalLength)
                return new List<User>();

            // Prepare query predicate
            var predicate = LinqKit.PredicateBuilder.New<User>();
            // Columns is used as a set of flags: every key whose flag is present adds one field to
            // the search, so Email | Login checks both fields and a user matches if either
            // contains the text.
            foreach (var pair in CriteriaToFieldsDictionary)
                if (columns.HasFlag(pair.Key))
                    predicate = predicate.Or(u => CompareTolerant(pair.Value(u), text));

            // Execute query
            return _userService.GetAll().Where(predicate.Compile());
        }

        /// <summary>
        /// Compares string tolerantly.
        /// Ignores casing, diacretic marks and whitespaces
        /// Tolerates smaller differences such as missing characters.
        /// int.MinValue is how CompareInfo class handles null parameter
        /// ArgumentException is thrown when search parameter is null(such behavior was requested on github
        /// https://github.com/dotnet/corefx/issues/7502).
        /// </summary>
        private bool CompareTolerant(string reference, string search)
        {
            // Reference null is interpreted as false not exception
            if (reference == null)
                return false;

            // Search null is interpreted as exception
            if (search == null)
                throw new InvalidOperationException("Unable to search on null string");

            // A substring test, not equality: a search of "mull" matches "Müller" because case and
            // accents are ignored. The text is not trimmed here, so leading or trailing spaces
            // must match too.
            return CompareInfo.IndexOf(reference, search, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) > -1;
        }
    }
}
namespace CalreVik.BLL.Services.UserHistory
{
    using CalreVik.BLL.Core.Entities.Abstractions;
    using CalreVik.BLL.Core.Entities.Users;
    using CalreVik.Framework.Extensions;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Class for storing target object information as JSON in user action
    /// </summary>
    public class TargetObject
    {
        /// <summary>
        /// The runtime type name is stored, so a derived class is recorded under its own name, not
        /// the declared one.
        /// </summary>
        public TargetObject(IIdentifiable targetObject)
            : this(targetObject.GetType().Name, targetObject.Id)
        {
        }

        internal TargetObject(string entityType, long? entityId)
        {
            this.EntityType = entityType;
            this.Id = entityId;
        }

        [JsonProperty("EntityType")]
        public string EntityType { get; private set; }

        [JsonProperty("Id")]
        public long? Id { get; private set; }

        // Did not create separated factory for json information...
        public string GetJSON()
        {
            // Both fields are checked before serialization so that no JSON is produced with a
            // missing id or type. An object that was never saved, with a null Id, cannot be used
            // as a target.
            if (!this.Id.HasValue)
                throw new NullReferenceException(nameof(this.Id));
            if (string.IsNullOrWhiteSpace(this.EntityType))
                throw new NullReferenceException(nameof(this.EntityType));

            // Compact one-line JSON, for example {"EntityType":"Document","Id":42}, stored as the
            // action's ObjectId.
            return JObject.FromObject(this).ToString(Formatting.None);
        }
    }

    public class UserActionFactory : IUserActionFactory
    {
        public UserAction CreateAction(User user, UserKnownAction action, IIdentifiable targetInfo = null, DateTime? actionTime = null)
        {
            if (user == null) throw new ArgumentNullException(nameof(user));
            if (action == null) throw new ArgumentNullException(nameof(action));
            // The default time is local server time, not UTC.
            if (actionTime == null) actionTime = DateTime.Now;

            UserAction result = new UserAction();
            result.UserId = user.Id.GetValueOrThrow(null);
            result.EventTime = actionTime.Value;
            result.EventType = action.ActionName();
            // Without a target, ObjectId stays unset and the action is stored with only user, time
            // and type.
            if (targetInfo != null)
            {
                TargetObject targetObject = new TargetObject(targetInfo);
                result.ObjectId = targetObject.GetJSON();
            }

            return result;
        }
    }

    public class UserKnownAction
    {
        private readonly string _actionName;
        private readonly UserKnownActionEnum? _action;

        public UserKnownAction(UserKnownActionEnum action)
        {
            _action = action;
        }

        public UserKnownAction(string actionName)
        {
            _actionName = actionName;
        }

        /// <summary>
        /// The enum name wins when the enum constructor was used. Otherwise the free-text name is
        /// returned, which may be null.
        /// </summary>
        public string ActionName() => _action?.ToString() ?? _actionName;
    }
}
namespace CalreVik.BLL.Services.UserGridOptions
{
    using CalreVik.BLL.Core.Entities.Users;
    using CalreVik.BLL.Core.Services.Abstractions;
    using NLog;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Service performs management of users grid options.
    /// </summary>
    public class UserGridOptionManagementService : IUserGridOptionManagementService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IUserGridOptionService _userGridOptionService;

        public UserGridOptionManagementService(IUserGridOptionService userGridOptionService)
        {
            _userGridOptionService = userGridOptionService;
        }

        public UserGridOptionManagementServiceResult Save(long metadataTypeId, long userId, string parameters, long languageId, long? domainId = null)
        {
            UserGridOption userGridOption = null;
            UserGridOptionManagementServiceResult result = new UserGridOptionManagementServiceResult();
            try
            {
                // Only the base domain (domainId null) is cleaned first. Every base-domain option of
                // this user and metadata type is removed, so the lookup below finds none and a new
                // row is created.
                if(domainId == null)
                {
                    //User can have only one setting for given metadata type for base entity domain id == null.
                    var allSettingsByGivenUser = _userGridOptionService.GetAllByMetadataTypeIdUserId(metadataTypeId, userId).Where(o => o.DomainId == null).ToList();
                    if(allSettingsByGivenUser.Any())
                    {
                        //Duplicates should be removed
                        _userGridOptionService.DeleteListPhysical(allSettingsByGivenUser);
                    }
                }

                // For a non-null domain an existing row is reused and only its Parameters change.
                // LanguageId is not updated on that path.
                userGridOption = _userGridOptionService.GetByMetadataTypeIdUserIdAndDomainId(metadataTypeId, userId, domainId, false);
                if (userGridOption != null)
                {
                    userGridOption.Parameters = parameters;
                    result.Result = UserGridOptionManagementResultEnum.UpdateSuccess;
                }
                else
                {
                    userGridOption = new UserGridOption() { MetadataTypeId = metadataTypeId, UserId = userId, LanguageId = languageId, DomainId = domainId, Parameters = parameters };
                    result.Result = UserGridOptionManagementResultEnum.CreateSuccess;
                }                

                _userGridOptionService.Save(userGridOption);
                // Save is expected to assign the Id. If it stays null, Value throws and the catch
                // reports an error.
                result.UserGridOptionId = userGridOption.Id.Value;
            }
            // Top level catch
            catch (Exception exc)
            {
                // An Id on the option means it was loaded or saved before the failure, so the
                // failure counts as an update. Otherwise it counts as a create.
                if (userGridOption != null && userGridOption.Id != null)
                {
                    result.Result = UserGridOptionManagementResultEnum.UpdateError;
                }
                else
                {
                    result.Result = UserGridOptionManagementResultEnum.CreateError;
                }
                Logger.Error(exc, $"Not possibble update or create user grid option for metadata type Id :{metadataTypeId} and user id:{userId}");
                // Exception is suppressed here and <see cref="UserGridOptionManagementServiceResult.Result"/>
                // is used to indicate results anyway. Caller can check for it and make reactions.
            }


            return result;
        }

        public UserGridOptionManagementServiceResult DeleteByUserId(long userId)
        {

            UserGridOptionManagementServiceResult result = new UserGridOptionManagementServiceResult();
            try
            {
                // The whole option list is loaded and filtered in memory. ToList fixes the set
                // before any row is deleted.
                var userGridOptions = _userGridOptionService.GetAll().Where(u => u.UserId == userId);
                _userGridOptionService.DeleteListPhysical(userGridOptions.ToList());
                result.Result = UserGridOptionManagementResultEnum.DeleteSuccess;
            }
            // Top level catch
            catch (Exception exc)
            {
                result.Result = UserGridOptionManagementResultEnum.DeleteError;
                Logger.Error(exc, $"Not possibble delete user grid option for user id:{userId}");
                // Exception is suppressed here and <see cref="UserGridOptionManagementServiceResult.Result"/>
                // is used to indicate results anyway. Caller can check for it and make reactions.
            }

            return result;
        }

        public UserGridOptionManagementServiceResult DeleteByMetadataTypeIds(List<long> metadataTypeIds)
        {
            UserGridOptionManagementServiceResult result = new UserGridOptionManagementServiceResult();
            try
            {
                // A null metadataTypeIds list throws inside the query and ends up as DeleteError.
                // An empty list deletes nothing and still reports DeleteSuccess.
                var userGridOptions = _userGridOptionService.GetAll().Where(u => metadataTypeIds.Contains(u.MetadataTypeId));
                _userGridOptionService.DeleteListPhysical(userGridOptions.ToList());
                result.Result = UserGridOptionManagementResultEnum.DeleteSuccess;
            }
            // Top level catch
            catch (Exception exc)
            {
                result.Result = UserGridOptionManagementResultEnum.DeleteError;
                Logger.Error(exc, $"Not possible delete user grid option for metadata type ids: {String.Join(',', metadataTypeIds)}");
                // Exception is suppressed here and <see cref="UserGridOptionManagementServiceResult.Result"/>
                // is used to indicate results anyway. Caller can check for it and make reactions.
            }

            return result;
        }
    }
}
namespace CalreVik.BLL.Services.UserGridOptions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// This class keeps information result of setting user grid option
    /// </summary>
    public class UserGridOptionManagementServiceResult
    {
        public UserGridOptionManagementResultEnum Result { get; set; }
        public long? UserGridOptionId { get; set; }
    }
}
