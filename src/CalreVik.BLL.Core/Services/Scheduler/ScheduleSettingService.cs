/*
 * Reads, saves and deletes schedule settings through one cached collection stored under
 * CacheableItemKey. The repository is the source, and the mapper converts between DAL records and
 * ScheduleSetting objects. Every query, whether by schedule, by connector, or the filter and
 * dynamic-parameter subsets, filters the full list from GetAll in memory. Writes reach the
 * repository first and only then add, update or remove cache entries, using the ids the repository
 * assigned. The "same settings" searches resolve schedules and connectors through lazily created
 * services, then test their settings with HoldsValues, which compares values through each
 * setting's CompareStringValue.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Mapping.DALToBLL.Scheduler;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Services.Scheduler
{
    /// <summary>
    /// Cached access to the settings of schedules and of schedule connectors.
    /// </summary>
    public class ScheduleSettingService : IScheduleSettingService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly ScheduleSettingsDALToBLLMapper _mapper;
        private readonly IScheduleSettingsRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly CacheServiceIndexedList _cacheService;
        /// <summary>
        /// Lazy wrappers: the schedule and connector services are only created on the first access
        /// to Value, inside the comparison methods.
        /// </summary>
        private readonly Lazy<IScheduleService> _scheduleService;
        private readonly Lazy<IScheduleConnectorService> _scheduleConnectorService;

        /// <summary>
        /// Single cache key for the whole setting collection, shared by every read, save and delete
        /// in this class.
        /// </summary>
        private const string CacheableItemKey = "ScheduleSettingCollectionKey";

        public ScheduleSettingService(
            CacheServiceIndexedList cacheService,
            IScheduleSettingsRecordRepository repository,
            ScheduleSettingsDALToBLLMapper mapper,
            IEntityModelErrorFactory modelAnomalyFactory,
            Lazy<IScheduleService> scheduleService,
            Lazy<IScheduleConnectorService> scheduleConnectorService)
        {
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
            _cacheService = cacheService;
            _scheduleService = scheduleService;
            _scheduleConnectorService = scheduleConnectorService;
        }

        /// <summary>
        /// The loader is handed over as a delegate, not called here, together with the mapper and
        /// the id selector the cache uses to index the mapped items.
        /// </summary>
        public IEnumerable<ScheduleSetting> GetAll()
        {
            return _cacheService.GetEnumerable(
                CacheableItemKey,
                () => _repository.GetAll(),
                _mapper,
                e => e.Id);
        }

        /// <summary>
        /// With forceReload, only this one record is re-read and written over its cache entry, and
        /// only when the collection is already cached. If the record no longer exists in the
        /// repository, the cached entry is left untouched.
        /// </summary>
        public ScheduleSetting GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
            {
                var item = _repository.GetById(id);
                if (item != null)
                {
                    var itemBLL = _mapper.Map(item);
                    _cacheService.AddOrUpdateItem(CacheableItemKey, itemBLL.Id, itemBLL);
                }
            }

            // The lookup goes through the cache with the full-list loader, so one missing
            // collection is filled as a whole, not row by row; allowNonExisting is passed on
            // unchanged.
            return _cacheService.GetItem<ScheduleSettingsRecord, ScheduleSetting, long?>(
                CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id, id, allowNonExisting);
        }

        public void ClearCache()
        {
            _cacheService.Cleanup(CacheableItemKey);
        }

        public void Save(ScheduleSetting element)
        {
            Logger.Trace("Attempts to save ScheduleSetting with id " + element.Id);
            // All rules run before anything is written, so the exception carries every error at
            // once, and an invalid element never reaches the repository.
            var modelErrors = ValidateBeforeSave(element).ToList();
            if (modelErrors.Any())
            {
                throw new DataValidationException(element.PrintableIdentifier,
                    "The object can't be saved with its current values", modelErrors);
            }

            var elementDAL = _mapper.ReverseMap(element);
            _repository.Save(elementDAL);

            // The repository sets ScheduleSettingId on the record it saved; copying it back gives
            // a new element its id before the element itself is cached under that id.
            element.Id = elementDAL.ScheduleSettingId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, element.Id, element);
        }

        public void SaveList(IList<ScheduleSetting> elements)
        {
            foreach (var element in elements)
            {
                // The whole list is validated before any write, so one invalid element stops the
                // batch and nothing is saved.
                var modelErrors = ValidateBeforeSave(element).ToList();
                if (modelErrors.Any())
                {
                    throw new DataValidationException(element.PrintableIdentifier,
                        "The object can't be saved with its current values", modelErrors);
                }
            }

            var listDAL = _mapper.ReverseMapList(elements).ToList();
            _repository.SaveList(listDAL);

            // Pairs results and inputs by index, which assumes the repository keeps the order and
            // count of elements. Example: inputs [new, id 7] returning ids [12, 7] gives the first
            // element 12 and leaves the second at 7. A returned 8 for the second throws, but by
            // then the first is already updated and cached.
            for (int i = 0; i < listDAL.Count; i++)
            {
                if (listDAL[i] == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Null object returned from DAL after Save");
                }
                // A zero id is treated as not assigned, the same as a missing one.
                if (listDAL[i].ScheduleSettingId == default(long))
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Null id or default value id returned from DAL after Save");
                }
                if (elements[i].Id.HasValue && elements[i].Id != listDAL[i].ScheduleSettingId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.InconsistentData,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                elements[i].Id = listDAL[i].ScheduleSettingId;
                _cacheService.AddOrUpdateItem(CacheableItemKey, elements[i].Id, elements[i]);
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(ScheduleSetting element)
        {
            return element.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(ScheduleSetting element)
        {
            Logger.Trace("Attempts to delete ScheduleSetting with id " + element?.Id);
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            if (!element.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete ScheduleSetting object with primary key = null");
            }

            // The record is re-read by id so the repository deletes its own copy. A missing row
            // throws DoesNotExist before the cache is touched.
            var elementDAL = _repository.GetById(element.Id.Value);
            if (elementDAL == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DoesNotExist,
                    "The DAL object ScheduleSetting with Id " + element.Id + " does not exist");
            }
            _repository.Delete(elementDAL);

            _cacheService.RemoveItem<long?, ScheduleSetting>(CacheableItemKey, element.Id);
            // Clearing the id after the cache removal marks the object as no longer stored.
            element.Id = null;
        }

        public void DeletePhysical(long elementId)
        {
            // Resolves the element through GetById with allowNonExisting false, then runs the full
            // single delete above.
            DeletePhysical(GetById(elementId, false));
        }

        public void DeleteListPhysical(IList<ScheduleSetting> elements)
        {
            if (elements == null)
            {
                throw new ArgumentNullException(nameof(elements));
            }
            // The null-id check runs before the empty check, so an empty list returns quietly,
            // with no log line and no repository call.
            if (elements.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete ScheduleSetting object with primary key = null");
            }
            if (!elements.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of " + elements.Count + " ScheduleSetting");
            // Unlike the single delete, the elements are mapped back rather than re-read, so no
            // existence check is made before DeleteList.
            var listDAL = _mapper.ReverseMapList(elements).ToList();
            _repository.DeleteList(listDAL);
            foreach (var element in elements)
            {
                _cacheService.RemoveItem<long?, ScheduleSetting>(CacheableItemKey, element.Id);
                element.Id = null;
            }
        }

        /// <summary>
        /// Key of the setting that holds the dynamic parameters of a schedule, as one JSON array.
        /// </summary>
        private const string DynamicParameterSettingKey = "DynamicParameter";

        /// <summary>
        /// The filter settings of a technology are defined in the category named after it with
        /// this suffix.
        /// </summary>
        private const string FilterCategorySuffix = "_Filter";

        public IEnumerable<ScheduleSetting> GetBySchedule(long scheduleId)
        {
            // Deferred filter over the cached list; each enumeration scans the whole collection
            // again.
            return GetAll().Where(s => s.ScheduleId == scheduleId);
        }

        public IEnumerable<ScheduleSetting> GetByConnector(long connectorId)
        {
            return GetAll().Where(s => s.ConnectorId == connectorId);
        }

        public ScheduleSetting GetBySettingDefinitionIdAndScheduleId(long settingDefinitionId, long scheduleId, bool allowNull)
        {
            // When several settings of the schedule share the definition, the first in GetAll
            // order is returned.
            var setting = GetBySchedule(scheduleId).FirstOrDefault(s => s.SettingDefinitionId == settingDefinitionId);
            if (setting == null && !allowNull)
            {
                throw new MissingElementException(settingDefinitionId, typeof(ScheduleSetting),
                    "No setting of definition " + settingDefinitionId + " for schedule " + scheduleId);
            }

            return setting;
        }

        public IEnumerable<ScheduleSetting> GetByScheduleWithoutDynamicParams(long scheduleId)
        {
            return GetBySchedule(scheduleId).Where(s => !IsDynamicParameter(s));
        }

        public IEnumerable<ScheduleSetting> GetByConnectionWithoutDynamicParams(long connectionId)
        {
            return GetByConnector(connectionId).Where(s => !IsDynamicParameter(s));
        }

        public IEnumerable<ScheduleSetting> GetByScheduleWithoutOnlyForTechnicalAdmin(long scheduleId)
        {
            // A setting with no definition is kept, because a null flag is not equal to true.
            return GetBySchedule(scheduleId).Where(s => s.SettingDefinition?.OnlyForTechnicalAdmin != true);
        }

        public IEnumerable<ScheduleSetting> GetFilterSettingsBySchedule(long scheduleId)
        {
            return GetBySchedule(scheduleId).Where(IsFilterSetting);
        }

        public IEnumerable<ScheduleSetting> GetByScheduleWithoutFilter(long scheduleId)
        {
            return GetBySchedule(scheduleId).Where(s => !IsFilterSetting(s));
        }

        /// <summary>
        /// Aliases of the schedules of the technology and domain, on the same agent and
        /// connection, whose settings hold every given value.
        /// </summary>
        public IEnumerable<string> GetAlreadyExistingAliasWithTheSameScheduleSettings(Dictionary<long, string> settingValueBySettingDefinitionIdKey, long? scheduleAgentId, long? scheduleConnectionId, long scheduleTechnologyId, long scheduleDomainId)
        {
            // Agent and connector are compared as nullable longs, so a null id only matches
            // schedules whose id is also null. The settings of each remaining schedule are listed
            // once. An empty value dictionary makes HoldsValues true, so every schedule on that
            // agent and connector is returned.
            return _scheduleService.Value.GetAllByTechnologyAndDomain(scheduleTechnologyId, scheduleDomainId)
                .Where(s => s.ScheduleAgentId == scheduleAgentId && s.ScheduleConnectorId == scheduleConnectionId)
                .Where(s => HoldsValues(GetBySchedule(s.Id!.Value).ToList(), settingValueBySettingDefinitionIdKey))
                .Select(s => s.Alias)
                .ToList();
        }

        /// <summary>
        /// Ids of the connections of the technology and agent seen by the user whose settings hold
        /// every given value.
        /// </summary>
        public IEnumerable<long> GetAlreadyExistingConnectorIdWithSameScheduleSettings(Dictionary<long, string> settingValueBySettingDefinitionId, long? scheduleAgentId, long scheduleTechnologyId, long currentUserId)
        {
            // Same test as for schedules, applied to the connectors of the technology visible to
            // the user on the same agent; the result is materialised with ToList.
            return _scheduleConnectorService.Value.GetByTechnologyForSpecificUser(scheduleTechnologyId, currentUserId)
                .Where(c => c.AgentId == scheduleAgentId)
                .Where(c => HoldsValues(GetByConnector(c.Id!.Value).ToList(), settingValueBySettingDefinitionId))
                .Select(c => c.Id!.Value)
                .ToList();
        }

        /// <summary>
        /// The first connection of the technology, seen by the user and on the schedule's agent,
        /// whose every setting has the same value in the schedule; null when there is none.
        /// </summary>
        public ScheduleConnector GetConnectionWithSameParameter(long scheduleId, long scheduleTechnologyId, long userId)
        {
            var schedule = _scheduleService.Value.GetById(scheduleId);
            // The schedule's settings are listed once, outside the loop, and reused for every
            // connector.
            var scheduleSettings = GetBySchedule(scheduleId).ToList();

            foreach (var connector in _scheduleConnectorService.Value.GetByTechnologyForSpecificUser(scheduleTechnologyId, userId)
                         .Where(c => c.AgentId == schedule.ScheduleAgentId))
            {
                // Settings without a definition id are skipped. Two settings of one connector with
                // the same definition id make ToDictionary throw.
                var connectorValues = GetByConnector(connector.Id!.Value)
                    .Where(s => s.SettingDefinitionId.HasValue)
                    .ToDictionary(s => s.SettingDefinitionId!.Value, s => s.SettingRawValue);
                // The Any check is needed because HoldsValues is true for an empty dictionary;
                // without it, a connector with no settings would match every schedule. Connectors
                // are tried in service order, and the first match wins.
                if (connectorValues.Any() && HoldsValues(scheduleSettings, connectorValues))
                {
                    return connector;
                }
            }

            return null;
        }

        private static bool IsDynamicParameter(ScheduleSetting setting)
        {
            // Plain string equality: exact, case-sensitive match on the key.
            return setting.SettingKey == DynamicParameterSettingKey;
        }

        private static bool IsFilterSetting(ScheduleSetting setting)
        {
            // Case-sensitive ordinal suffix test. A missing definition, category or name gives
            // false. For example, "Sql_Filter" matches but "Sql_filter" does not.
            return setting.SettingDefinition?.SettingCategory?.InternalName?.EndsWith(FilterCategorySuffix, StringComparison.Ordinal) == true;
        }

        /// <summary>
        /// True when, for each definition id, one of the settings of that definition holds the
        /// value (compared through the definition's data type).
        /// </summary>
        private static bool HoldsValues(List<ScheduleSetting> settings, Dictionary<long, string> valueBySettingDefinitionId)
        {
            // Example: {5: "10", 8: "abc"} needs one setting of definition 5 comparing equal to
            // "10" and one of definition 8 comparing equal to "abc". Extra settings in the list do
            // not matter.
            return valueBySettingDefinitionId.All(kv => settings.Any(s => s.SettingDefinitionId == kv.Key && s.CompareStringValue(kv.Value)));
        }
    }
}
