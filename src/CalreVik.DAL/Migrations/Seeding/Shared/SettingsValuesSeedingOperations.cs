/*
 * Seeds stored setting values against definitions produced by the settings seeding. An
 * application-wide value is keyed by definition id alone, and a user value by definition id and
 * user id. Both are insert-only, so the value argument matters only when no row exists yet.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

using NLog;
namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    public class SettingsValuesSeedingOperations : ISettingValuesSeedingOperations
    {
        private readonly IApplicationSettingsRecordRepository _applicationSettingsRepository;
        private readonly IUserSettingsRecordRepository _userSettingsRepository;


        public SettingsValuesSeedingOperations(IApplicationSettingsRecordRepository applicationSettingsRepository,
               IUserSettingsRecordRepository userSettingsRepository)
        {
            _applicationSettingsRepository = applicationSettingsRepository;
            _userSettingsRepository = userSettingsRepository;
        }
        /// <summary>
        /// At most one application value is looked up per definition. A stored value is returned
        /// untouched: a stored "5" stays "5" when this is called with "7".
        /// </summary>
        public ApplicationSettingsRecord GetOrCreateApplicationSettingValue(SettingDefinitionsRecord definition, string value)
        {
            ApplicationSettingsRecord setting = GetApplicationSettingValue(definition);
            if (setting == null)
            {
                Logger.Debug($"Creation of new ApplicationSetting {definition.SettingKey}");
                setting = new ApplicationSettingsRecord();
                setting.SettingDefinitionId = definition.SettingDefinitionId;
                setting.SettingValue = value;
                setting.CreationTime = DateTime.UtcNow;
                _applicationSettingsRepository.Save(setting);
            }
            return setting;
        }

        /// <summary>
        /// Only the definition's SettingDefinitionId is read, so the definition must be non-null.
        /// </summary>
        public ApplicationSettingsRecord GetApplicationSettingValue(SettingDefinitionsRecord definition)
        {
            return _applicationSettingsRepository.GetForDefinition(definition.SettingDefinitionId);
        }

        /// <summary>
        /// Each user gets a separate row per definition. A value stored for user A does not block
        /// creation for user B, and an existing row for the same pair keeps its old value.
        /// </summary>
        public UserSettingsRecord GetOrCreateUserSettingValue(SettingDefinitionsRecord definition, UsersRecord user, string value)
        {
            UserSettingsRecord setting = GetUserSettingValue(definition, user);
            if (setting == null)
            {
                Logger.Debug($"Creation of new UserSetting {definition.SettingKey}");
                setting = new UserSettingsRecord();
                setting.SettingDefinitionId = definition.SettingDefinitionId;
                setting.SettingValue = value;
                setting.UserId = user.UserId;
                setting.CreationTime = DateTime.UtcNow;
                _userSettingsRepository.Save(setting);
            }
            return setting;
        }

        public UserSettingsRecord GetUserSettingValue(SettingDefinitionsRecord definition, UsersRecord user)
        {
            return _userSettingsRepository.GetForDefinition(definition.SettingDefinitionId, user.UserId);
        }

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
