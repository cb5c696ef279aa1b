/*
 * Builds the request objects sent to the connectivity API, either from stored schedule and
 * connector settings or from caller-supplied parameters. Stored settings become key/value pairs,
 * with ProtectedString values encrypted through _cryptographyService before leaving this class and
 * blank values dropped. An exec request combines these connectivity parameters, the schedule's
 * filter settings processed the same way, and a target name picked from technical-admin settings
 * according to the technology. Test, discover and extended discover requests only wrap the
 * caller's parameters, encrypting those marked protected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.Connectivity.Api.Dto;
using CalreVik.Connectivity.Common;
using CalreVik.Framework.Cryptography.Abstractions;
using NLog;

namespace CalreVik.BLL.Services.Connectivity.ApiClient
{
    public class ConnectivityParametersMapper : IConnectivityParametersMapper
    {
        #region Fields

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IScheduleSettingService _scheduleSettingsService;
        private readonly IScheduleService _schedulesService;
        private readonly IScheduleTechnologyService _scheduleTechnologyService;
        private readonly IRijndaelCryptographyService _cryptographyService;

        #endregion

        #region Ctor

        public ConnectivityParametersMapper(
            IScheduleSettingService scheduleSettingsService,
            IScheduleService schedulesService,
            IScheduleTechnologyService scheduleTechnologyService,
            IRijndaelCryptographyService cryptographyService
        )
        {
            // Every dependency is required, so a missing one fails at construction rather than on
            // a later call.
            _scheduleSettingsService = scheduleSettingsService ??
                                       throw new ArgumentNullException(nameof(scheduleSettingsService));
            _schedulesService = schedulesService ?? throw new ArgumentNullException(nameof(schedulesService));
            _scheduleTechnologyService = scheduleTechnologyService ??
                                         throw new ArgumentNullException(nameof(scheduleTechnologyService));
            _cryptographyService =
                cryptographyService ?? throw new ArgumentNullException(nameof(cryptographyService));
        }

        #endregion

        #region Public methods

        /// <summary>
        /// scheduleId must be set, or GetScheduleSettings throws ArgumentNullException. connectorId
        /// is optional and adds the connector's settings. scheduleTechnology selects the setting
        /// used as TargetName and must be a name handled by GetDiscoverParameter.
        /// </summary>
        public ExecConnectivityRequest LoadExecConnectivityRequest(long? scheduleId, string scheduleTechnology, long? connectorId)
        {
            Logger.Debug($"Loading Exec Connectivity Request for schedule id : {scheduleId}");

            // Materialized once because the list is enumerated twice: once for the key/value pairs
            // and again for the target name.
            var scheduleSettings = GetScheduleSettings(scheduleId, connectorId).ToList();
            // Entries whose value is null or whitespace after processing are omitted. Two settings
            // with the same key, such as one from the schedule and one from the connector, make
            // ToDictionary throw ArgumentException.
            var required = (from s in GetSettingsKeyValuePair(scheduleSettings) where !string.IsNullOrWhiteSpace(s.Value) select s).ToDictionary(s => s.Key, s => s.Value);
            // The target name is read from the raw setting values, so it is never encrypted.
            var parameterDiscover = GetDiscoverParameter(scheduleSettings, scheduleTechnology);

            // Filters come from a separate query on the schedule, so scheduleId is checked again
            // there.
            var filters = GetScheduleFilter(scheduleId);
            var connectivityParameter = new ExecConnectivityRequest
            {
                ConnectivityParameters = required,
                Filters = filters,
                TargetName = parameterDiscover
            };
            return connectivityParameter;
        }

        /// <summary>
        /// Unlike the exec request, every supplied parameter is kept, including empty ones.
        /// </summary>
        public TestConnectionRequest LoadTestConnectionRequest(List<ConnectivityParameters> paramValues)
        {
            Logger.Debug("Loading Discover Elements Request");

            var connectivityParameters = GetConnectivityParametersDictionary(paramValues);

            var connectivityParameter = new TestConnectionRequest
            {
                ConnectivityParameters = connectivityParameters,
            };
            return connectivityParameter;
        }

        public DiscoverElementsRequest LoadDiscoverElementsRequest(List<ConnectivityParameters> paramValues)
        {
            Logger.Debug("Loading Discover Elements Request");

            var connectivityParameters = GetConnectivityParametersDictionary(paramValues);

            var connectivityParameter = new DiscoverElementsRequest
            {
                ConnectivityParameters = connectivityParameters
            };
            return connectivityParameter;
        }

        /// <summary>
        /// repositoryId is passed through unchanged as the request's Identiant.
        /// </summary>
        public ExtendDiscoverElementsRequest LoadExtendDiscoverElementsRequest(List<ConnectivityParameters> paramValues, string repositoryId)
        {
            Logger.Debug("Loading Discover Elements Request");

            var connectivityParameters = GetConnectivityParametersDictionary(paramValues);

            var connectivityParameter = new ExtendDiscoverElementsRequest
            {
                ConnectivityParameters = connectivityParameters,
                Identiant = repositoryId
            };
            return connectivityParameter;
        }

        /// <summary>
        /// Keys are setting names, so duplicate names throw. Protected values are encrypted only
        /// when non-empty, and an empty or null protected value is passed on as it is. A null
        /// paramValues list makes ToDictionary throw.
        /// </summary>
        private Dictionary<string, string> GetConnectivityParametersDictionary(List<ConnectivityParameters> paramValues)
        {
            return paramValues.ToDictionary(p => p.SettingName, p => p.IsProtectedValue && !string.IsNullOrEmpty(p.SettingValue) ? EncryptConnectivityPassword(p.SettingValue) : p.SettingValue);
        }

        /// <summary>
        /// Loads the schedule by id and returns its technology's internal name. A null id throws
        /// ArgumentNullException before any lookup.
        /// </summary>
        public string GetTechnologyInternalNameBySchedule(long? scheduleId)
        {
            if (scheduleId == null)
            {
                throw new ArgumentNullException(nameof(scheduleId));
            }

            var schedule = _schedulesService.GetById((long)scheduleId, false, false);

            return schedule.ScheduleTechnology.InternalName;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// This is a lazy iterator: nothing is encrypted or logged until the caller enumerates it,
        /// and each enumeration repeats the work. Values of ProtectedString settings are encrypted
        /// and masked in the log, while other values are logged as they are.
        /// </summary>
        private IEnumerable<KeyValuePair<string, string>> GetSettingsKeyValuePair(
            IEnumerable<ScheduleSetting> scheduleSettings)
        {
            foreach (var scheduleSetting in scheduleSettings)
            {
                var key = scheduleSetting.SettingKey;
                var value = scheduleSetting.GetStringValue();


                if (scheduleSetting.SettingDefinition.DataType.Is("ProtectedString"))
                {
                    value = EncryptConnectivityPassword(value);
                    Logger.Debug(@"Setting key : " + key + ", Setting value : ******");
                }
                else
                {
                    Logger.Debug(@"Setting key : " + key + ", Setting value : " + value);
                }

                yield return new KeyValuePair<string, string>(key, value);
            }
        }

        /// <summary>
        /// Returns the schedule's settings, followed by the connector's when connectorId is given.
        /// An empty result is only logged, so the exec request can still be built with no
        /// parameters.
        /// </summary>
        private IEnumerable<ScheduleSetting> GetScheduleSettings(long? scheduleId, long? connectorId)
        {
            if (scheduleId == null)
            {
                throw new ArgumentNullException(nameof(scheduleId));
            }

            var scheduleSettings = _scheduleSettingsService.GetBySchedule((long)scheduleId).ToList();

            if (connectorId != null)
            {
                scheduleSettings.AddRange(_scheduleSettingsService.GetByConnector((long)connectorId));
            }

            if (!scheduleSettings.Any())
            {
                Logger.Debug($"connectivity schedule settings was not found for schedule id : {scheduleId}");
            }

            return scheduleSettings;
        }

        /// <summary>
        /// Filter settings go through the same encryption, logging and blank-value removal as the
        /// connectivity parameters, and duplicate keys throw in the same way.
        /// </summary>
        private Dictionary<string, string> GetScheduleFilter(long? scheduleId)
        {
            if (scheduleId == null)
            {
                throw new ArgumentNullException(nameof(scheduleId));
            }

            var scheduleSettings = _scheduleSettingsService.GetFilterSettingsBySchedule((long)scheduleId).ToList();

            var filters = (from s in GetSettingsKeyValuePair(scheduleSettings) where !string.IsNullOrWhiteSpace(s.Value) select s).ToDictionary(s => s.Key, s => s.Value);

            return filters;
        }

        /// <summary>
        /// Only settings flagged OnlyForTechnicalAdmin are searched. Each technology maps to one
        /// setting key, compared case-sensitively; for example, "PostgreSQL" with a Schema setting
        /// of "sales" yields "sales". A known technology without that setting yields null, while an
        /// unlisted technology throws.
        /// </summary>
        private string GetDiscoverParameter(IEnumerable<ScheduleSetting> scheduleSettings, string scheduleTechnology)
        {
            if (scheduleTechnology == null)
            {
                throw new ArgumentNullException(nameof(scheduleTechnology));
            }

            var technicalAdminScheduleSettings =
                scheduleSettings.Where(s => s.SettingDefinition.OnlyForTechnicalAdmin);

            switch (scheduleTechnology)
            {
                case "Oracle":
                case "PostgreSQL":
                case "MySql":
                case "MariaDB":
                    return technicalAdminScheduleSettings.FirstOrDefault(p => p.SettingKey == "Schema")?.GetStringValue();

                case "SapHana":
                case "MongoDB":
                case "Snowflake":
                case "SqlServer":
                case "Starburst":
                case "DedicatedSqlPool":
                case "BigQuery":
                    return technicalAdminScheduleSettings.FirstOrDefault(p => p.SettingKey == "DatabaseName")?.GetStringValue();

                case "Csv_Metadata_Automatic":
                case "Csv_MetadataTranslations_Automatic":
                case "Csv_Association_Automatic":
                case "Csv_DataQuality_Automatic":
                case "DataLakeGen2":
                    return technicalAdminScheduleSettings.FirstOrDefault(p => p.SettingKey == "Path")?.GetStringValue();

                case "SAPDS":
                case "Genio":
                case "ODI":
                case "DBT":
                    return technicalAdminScheduleSettings.FirstOrDefault(p => p.SettingKey == "ProjectId")?.GetStringValue();

                case "Talend":
                case "Stambia":
                case "SSIS":
                    return technicalAdminScheduleSettings.FirstOrDefault(p => p.SettingKey == "Project")?.GetStringValue();

                case "Databricks":
                case "Tableau":
                case "SAPBIIdt":
                case "Strategy":
                case "SAPBIUnivers":
                    return technicalAdminScheduleSettings.FirstOrDefault(p => p.SettingKey == "Uid")?.GetStringValue();

                case "Cognos":
                case "SSRS":
                case "SAPBIDocument":
                    return technicalAdminScheduleSettings.FirstOrDefault(p => p.SettingKey == "RepositoryId")?.GetStringValue();

                case "PowerBi":
                    return technicalAdminScheduleSettings.FirstOrDefault(p => p.SettingKey == "WorkSpaceId")?.GetStringValue();

                case "FlowTable":
                    return technicalAdminScheduleSettings.FirstOrDefault(p => p.SettingKey == "ImportFlowTableModelJson")?.GetStringValue();

                case "QlikSense":
                    return technicalAdminScheduleSettings.FirstOrDefault(p => p.SettingKey == "WorkSpaceId")?.GetStringValue();

                // Technology names are matched exactly, so a differently cased name such as
                // "oracle" also ends up here.
                default:
                    throw new Exception("there was no parameter value found for the discover");
            }
        }

        /// <summary>
        /// Salt and key come from Cryptography. The same helper encrypts stored settings and
        /// caller-supplied protected parameters, so both reach the API in the same encrypted form.
        /// </summary>
        private string EncryptConnectivityPassword(string settingValue)
        {
            return _cryptographyService.EncryptString(settingValue, Cryptography.ConnectorSalt(), Cryptography.ConnectorKey());
        }

        #endregion

    }
}
