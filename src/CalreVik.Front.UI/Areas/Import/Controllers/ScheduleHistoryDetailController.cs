/*
 * Serves the import history detail page for one schedule execution, along with the grid data
 * behind it. HistoryDetail builds the page model from the execution, its schedule, the schedule
 * technology and that schedule's settings. The Get...GridData actions return execution results as
 * Kendo data source responses and keep only the rows the active user may see. Metadata and
 * association rows are built in parallel, so worker threads of one controller instance share the
 * picture cache and the data quality field cache. DownloadFileResult returns a connectivity agent
 * log as JSON text, and GetSchedulesExecutionResultStatus feeds a status drop-down list.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.FieldValues;

using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Schedule;
using CalreVik.Front.UI.Areas.Common.Models.Schedule;
using CalreVik.Front.UI.Areas.Common.Models.Settings;
using CalreVik.Front.UI.Areas.Import.Models.Schedule;
using CalreVik.Front.UI.Areas.Import.Models.ScheduleHistoryDetail;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.Contracts.Constants.Scheduler;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    /// <summary>
    /// Routes under the Import area. Each service is resolved lazily through the base class's
    /// GetService, stored in a field, and reused on every later read.
    /// </summary>
    [Area("Import")]
    public class ScheduleHistoryDetailController : ScheduleControllerBase
    {
        /// <summary>
        /// Backing fields for the lazily resolved services below; each stays null until its
        /// property is first read.
        /// </summary>
        private IScheduleSettingsListModelService _scheduleSettingsListModelService;
        private IScheduleExecutionResultService _scheduleExecutionResultService;
        private IScheduleExecutionResultStatusService _scheduleExecutionResultStatusService;
        private IFieldValueHistoryService _fieldValueHistoryService;

        /// <summary>
        /// Maps a metadata type id to the picture HTML from MetadataTypePictureService and is
        /// filled on demand by the row builders. It is concurrent because those builders run inside
        /// Parallel.ForEach.
        /// </summary>
        private ConcurrentDictionary<long, string> _dicOfMetadataTypePicture;

        /// <summary>
        /// Id of the association definition whose QualityValue and QualityDate fields are held in
        /// the two fields below; it is null until the first data quality row is built. All three
        /// are read and written only under _dataQualityStructureLock.
        /// </summary>
        private long? _loadedDefinitionId;
        private Field _qualityValueField;
        private Field _qualityDateField;
        /// <summary>
        /// Guards the definition cache above, because data quality rows are built on up to four
        /// threads at once.
        /// </summary>
        private readonly object _dataQualityStructureLock = new object();

        /// <summary>
        /// The picture cache belongs to this instance, so one picture per metadata type is computed
        /// and then reused by every row of a grid request.
        /// </summary>
        public ScheduleHistoryDetailController()
        {
            _dicOfMetadataTypePicture = new ConcurrentDictionary<long, string>();
        }

        #region Services

        protected IScheduleSettingsListModelService ScheduleSettingsListModelService
        {
            get { return _scheduleSettingsListModelService ?? (_scheduleSettingsListModelService = GetService<IScheduleSettingsListModelService>()); }
        }

        protected IScheduleExecutionResultService ScheduleExecutionResultService
        {
            get { return _scheduleExecutionResultService ?? (_scheduleExecutionResultService = GetService<IScheduleExecutionResultService>()); }
        }

        protected IScheduleExecutionResultStatusService ScheduleExecutionResultStatusService
        {
            get { return _scheduleExecutionResultStatusService ?? (_scheduleExecutionResultStatusService = GetService<IScheduleExecutionResultStatusService>()); }
        }

        protected IFieldValueHistoryService FieldValueHistoryService
        {
            get { return _fieldValueHistoryService ?? (_fieldValueHistoryService = GetService<IFieldValueHistoryService>()); }
        }

        #endregion

        /// <summary>
        /// Index has no page of its own and sends the user to the home page of the root area.
        /// </summary>
        [RequireAuthentication]
        public IActionResult Index()
        {
            return RedirectToAction("Index", "Home", new { area = "" });
        }

        /// <summary>
        /// Needs an execution id that exists; a missing id or an unknown execution both redirect
        /// home. manualImportCsv is passed unchanged to the view model's Load.
        /// </summary>
        [RequireAuthentication]
        public IActionResult HistoryDetail(long? scheduleExecutionId, bool manualImportCsv = false)
        {
            //If no execution Id -> Redirect
            if (!scheduleExecutionId.HasValue)
            {
                return RedirectToAction("Index", "Home", new { area = "" });
            }

            var scheduleExecution = ScheduleExecutionService.GetById(scheduleExecutionId.Value);

            //If no execution found -> Redirect
            if (scheduleExecution == null)
            {
                return RedirectToAction("Index", "Home", new { area = "" });
            }

            // An execution without a schedule id throws here with the given message instead of
            // redirecting.
            var scheduleId = scheduleExecution.ScheduleId.GetValueOrThrow("schedule id was null");
            var schedule = ScheduleService.GetById(scheduleId);

            // Value throws if the schedule has no technology id. The technology's InternalName
            // then decides whether a filter setting category exists.
            var scheduleTechnologyId = schedule.GetScheduleTechnologyId().Value;
            var scheduleTechnology = this.ScheduleTechnologyService.GetById(scheduleTechnologyId);

            bool displayFilter = this.SettingCategoryService.IsFilterCategoryExist(scheduleTechnology.InternalName);
            // When the technology has no filter category, an empty filters model is used, so the
            // view always receives a non-null object.
            var scheduleFiltersImportViewModel = displayFilter ? GetScheduleFiltersImportViewModel(scheduleId, scheduleTechnology) : new ScheduleFiltersImportViewModel();

            var scheduleHistoryDetailViewModel = new ScheduleHistoryDetailViewModel(DataTypeService, UserService, ContextAccessor)
            {
                AreaLabel = "Import",
                ControllerLabel = "ScheduleHistoryDetail",
                ActionLabel = "HistoryDetail",
                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                ScheduleFilters = scheduleFiltersImportViewModel,
                ActiveActionTracking = true,
                ActionTrackingContext = "Import",
                DisplayFilter = displayFilter
            };
            // Base infos are built before Load because Load takes them as an argument.
            var baseInfosViewModel = GenerateAndLoadScheduleBaseInfosViewModel(schedule, scheduleTechnologyId);

            scheduleHistoryDetailViewModel.Load(scheduleExecution, schedule, manualImportCsv, baseInfosViewModel);

            //Schedule Parameters related to the referential
            var referentialModel = GenerateAndLoadScheduleSettingsListModel(scheduleId, scheduleTechnology, false);
            scheduleHistoryDetailViewModel.ScheduleParameters = referentialModel;

            // The import language comes from the schedule setting named Language. If that setting
            // is absent or its IntegerValue is null, LanguageService.GetDefaultLanguageId() is
            // used instead.
            var languageSetting = scheduleHistoryDetailViewModel.ScheduleParameters.Settings.FirstOrDefault(s => s.SettingName == "Language");
            scheduleHistoryDetailViewModel.LanguageId = languageSetting?.IntegerValue ?? LanguageService.GetDefaultLanguageId();

            return View("~/Areas/Import/Views/ScheduleHistoryDetail/ScheduleHistoryDetail.cshtml", scheduleHistoryDetailViewModel);
        }

        /// <summary>
        /// Builds one row per result from GetAllUnboundResults, serially and in the service's
        /// order. Kendo's ToDataSourceResult then applies the request's paging, sorting and
        /// filtering in memory.
        /// </summary>
        public IActionResult GetGeneralGridData(long scheduleExecutionId, [DataSourceRequest] DataSourceRequest request)
        {
            var models = new List<ScheduleHistoryDetailGeneralGridViewModel>();
            object lockList = new object();
            var unboundResults = ScheduleExecutionResultService.GetAllUnboundResults(scheduleExecutionId).ToList();
            foreach (var result in unboundResults)
            {
                var model = new ScheduleHistoryDetailGeneralGridViewModel(MetadataUrlProvider, FieldValueHistoryService);
                model.Load(result);
                lock (lockList)
                {
                    models.Add(model);
                }
            }
            return Json(models.ToDataSourceResult(request));
        }

        /// <summary>
        /// Loads every metadata result regardless of status and fetches all referenced instances in
        /// one batch. Rows the user may not see are dropped before paging, so the grid's total
        /// counts only visible rows.
        /// </summary>
        public IActionResult GetMetadataGridData(long scheduleExecutionId, long languageId, [DataSourceRequest] DataSourceRequest request)
        {
            var gridModels = new List<ScheduleHistoryDetailMetadataGridViewModel>();
            object lockList = new object();
            var results = ScheduleExecutionResultService.GetAllMetadataResults(scheduleExecutionId, ScheduleExecutionResultStatusEnum.All).ToList();
            var userRights = ActiveUserRightsProvider.GetNavigationRights();
            // Distinct ids keep the batch small when several results point to the same metadata;
            // for example, results on ids 3, 3 and 8 load only two instances.
            var metadataIds = results.Select(r => r.MetadataId.Value).Distinct().ToList();

            var metadataInstancesList = MetadataInstanceService.GetByIdsFromDataBase(metadataIds);
            var dicOfMetadataInstanceByMetadataId = metadataInstancesList.ToDictionary(m => m.Id, m => m); //do not process with the !m.IsDeleted, because we want to have the show button on these

            // Recycle bin access is checked once for the active domain and passed to every row
            // model.
            bool userHasRightOnRecycleBin = UserHasAccessToApplicationFeature("Management_RecycleBin",
                                                                              new List<long> { NavigationContextManager.ActiveDomain.Id.Value },
                                                                              userRights);

            var importLanguage = LanguageService.GetById(languageId);

            // Rows are built in parallel, so gridModels fills in completion order. The lock
            // serialises Add on the List, and any row order the grid shows comes from the
            // request's sort.
            Parallel.ForEach(results, result =>
            {

                // The dictionary indexer throws if a result's metadata is not among the loaded
                // instances. A null from CreateMetadataResultModel means the row is skipped: an
                // invisible type or no right.
                var model = CreateMetadataResultModel(result, dicOfMetadataInstanceByMetadataId[result.MetadataId], userRights, importLanguage, userHasRightOnRecycleBin);
                if (model != null)
                {
                    lock (lockList)
                    {
                        gridModels.Add(model);
                    }
                }
            });
            return Json(gridModels.ToDataSourceResult(request));
        }

        /// <summary>
        /// Reads the log at connectivityAgentLogs/{id}/{id}.log under the web root, where id is the
        /// execution's ConnectivityFollowUpProcessingId; for example, id 42 gives
        /// connectivityAgentLogs/42/42.log. The text is returned inside a JSON object with an
        /// octet-stream content type and the file name, not as a file response.
        /// </summary>
        public IActionResult DownloadFileResult(long scheduleExecutionHistoryId)
        {
            var reportLabel = "";
            try
            {
                var scheduleExecutionHistory = ScheduleExecutionService.GetById(scheduleExecutionHistoryId, false, false);
                var connectivityFollowUpProcessingId = scheduleExecutionHistory.ConnectivityFollowUpProcessingId;
                var logFileName = connectivityFollowUpProcessingId + ".log";
                var logFilePath = Path.Combine(HostingHelper.GetWebRootPath(), "connectivityAgentLogs", connectivityFollowUpProcessingId.ToString(), logFileName);

                // When the file is missing, a warning is logged with the path, and the translated
                // missingResultFile label becomes the error message.
                if (FileManager.Exists(logFilePath))
                {
                    var jsonArgument = new
                    {
                        content = System.IO.File.ReadAllText(logFilePath),
                        contentType = "application/octet-stream",
                        filename = logFileName
                    };

                    return new JsonResult(new { file = jsonArgument });
                }
                else
                {
                    var msg = UITranslationProvider.GetLabel("ScheduleHistoryDetail", "missingResultFile");
                    Logger.Warn(msg + " - " + logFilePath);
                    reportLabel = msg;
                }
            }
            catch (Exception ex)
            {
                // Any exception ends here and is logged, for example a null execution dereferenced
                // above. The failDownloadResultFile label is then reported instead.
                Logger.Error(ex, "Message : " + ex.Message);
                reportLabel = UITranslationProvider.GetLabel("ScheduleHistoryDetail", "failDownloadResultFile");
            }
            //Fails with a json message
            return new JsonResult(new { errorMessage = reportLabel });
        }

        /// <summary>
        /// Runs concurrently from Parallel.ForEach. Its checks run in order: the instance is
        /// present, the type is visible, and the user has a right on the type in the instance's
        /// domain. Any failed check returns null so the row is left out.
        /// </summary>
        private ScheduleHistoryDetailMetadataGridViewModel CreateMetadataResultModel(ScheduleExecutionResult result, MetadataInstance metadata,
                                                                                     INavigationRightsCache userRights, Language importLanguage, bool recycleBinRight)
        {
            if (metadata == null)
            {
                return null;
            }

            var metadataType = metadata.MetadataType;

            if (!metadataType.IsVisible)
            {
                //this metadata is not visible, we do not returnit
                return null;
            }

            if (!UserHasRightsOnMetadata(userRights, metadata))
            {
                return null;
            }

            // Two threads may both miss and both compute the picture. TryAdd keeps the first value
            // and drops the second, so the indexer read below always finds an entry.
            if (!_dicOfMetadataTypePicture.ContainsKey(metadataType.Id.Value))
            {
                _dicOfMetadataTypePicture.TryAdd(metadataType.Id.Value,
                    MetadataTypePictureService.GetPictureFor(metadataType, true));
            }

            var pictureHtml = _dicOfMetadataTypePicture[metadataType.Id.Value];

            var model = new ScheduleHistoryDetailMetadataGridViewModel(MetadataUrlProvider, FieldValueHistoryService);

            // Each row receives its own new empty dictionary, so none is shared across threads.
            model.Load(result, metadata, metadataType, pictureHtml, userRights, importLanguage, recycleBinRight, new Dictionary<long, string>(), ValueListChoiceService);

            return model;
        }

        /// <summary>
        /// Grants access when any domain role metadata right belonging to an active role matches
        /// both the instance's metadata type and its domain. For example, with active roles {2} and
        /// a right (role 2, type 10, domain 1), an instance of type 10 in domain 1 passes and one
        /// in domain 4 fails.
        /// </summary>
        private bool UserHasRightsOnMetadata(INavigationRightsCache userRights, MetadataInstance metadata)
        {
            var activeRoleIds = userRights.ActiveRolesId;
            var domainRoleMetadataRights = userRights.AllUserDomainRoleMetadataRights.Where(drmr => activeRoleIds.Contains(drmr.RoleId.Value));

            if (!domainRoleMetadataRights.Any(drmr => drmr.MetadataTypeId == metadata.MetadataTypeId && drmr.DomainId == metadata.GetDomainId()))
            {
                //user has no right to that metadata type in the metadata's domain
                return false;
            }

            return true;
        }

        /// <summary>
        /// Serves both the associations grid and the data quality grid from the same results.
        /// forDataQuality selects which builder runs and which list is returned, and each builder
        /// rejects the other kind of definition. Associations and metadata are loaded including
        /// deleted instances. Authorisation and redirect URLs are computed once per metadata up
        /// front, so the parallel loop mostly reads dictionaries.
        /// </summary>
        public IActionResult GetAssociationsGridData(long scheduleExecutionId, bool forDataQuality, long languageId, [DataSourceRequest] DataSourceRequest request)
        {
            ScheduleHistoryDetailAssociationsGenericGridViewModel gridModels = new ScheduleHistoryDetailAssociationsGenericGridViewModel();
            object lockList = new object();

            var userRights = ActiveUserRightsProvider.GetNavigationRights(false);

            var results = ScheduleExecutionResultService.GetAllAssociationsResults(scheduleExecutionId, ScheduleExecutionResultStatusEnum.All).ToList();

            var associationIds = results.Select(r => r.AssociationId.Value).Distinct().ToList();
            var associationInstanceList = AssociationInstanceService.GetByIdsFromDataBaseWithDeletedInstances(associationIds);
            var dicOfAssociationInstanceByAssociationId = associationInstanceList.ToDictionary(a => a.Id, a => a);

            // Gathers every metadata id referenced by any association element, so a single batched
            // load covers all rows.
            var metadataInstanceIds = dicOfAssociationInstanceByAssociationId.Values.SelectMany(a => a.InstanceElements.Select(ie => ie.MetadataId.Value)).Distinct().ToList();
            var dicOfMetadataInstance = MetadataInstanceService.GetByIdsFromDataBaseWithDeletedInstances(metadataInstanceIds).ToDictionary(m => m.Id.Value, m => m);

            // Authorisation is computed once per metadata; an instance linked by ten associations
            // is checked once, not ten times.
            var metadataInstancesAuthorized = dicOfMetadataInstance.ToDictionary(kvp => kvp.Key, kvp => UserHasRightsOnMetadata(userRights, kvp.Value));

            bool userHasRightOnRecycleBin = UserHasAccessToApplicationFeature("Management_RecycleBin",
                                                                              new List<long> { NavigationContextManager.ActiveDomain.Id.Value },
                                                                              userRights);

            // Stores null for deleted metadata the user cannot recover, as decided by
            // GenerateRedirectUrlForMetadata.
            var metadataInstancesUrl = dicOfMetadataInstance.ToDictionary(kvp => kvp.Key, kvp => GenerateRedirectUrlForMetadata(kvp.Value, userRights, userHasRightOnRecycleBin));

            var importLanguage = LanguageService.GetById(languageId);

            // Parallelism is capped at four threads. Each result's association must be in the
            // loaded set, because the dictionary indexer throws on a missing key.
            Parallel.ForEach(results, new ParallelOptions() { MaxDegreeOfParallelism = 4 }, result =>
            {
                if (forDataQuality)
                {
                    var dataQualityModel = CreateDataQualityResultModel(result, dicOfAssociationInstanceByAssociationId[result.AssociationId], ref dicOfMetadataInstance, metadataInstancesAuthorized, metadataInstancesUrl, userRights);
                    if (dataQualityModel != null)
                    {
                        lock (lockList)
                        {
                            gridModels.DataQualitiyList.Add(dataQualityModel);
                        }
                    }
                }
                else
                {
                    var model = CreateAssociationResultModel(result, dicOfAssociationInstanceByAssociationId[result.AssociationId], ref dicOfMetadataInstance, metadataInstancesAuthorized, metadataInstancesUrl, userRights, importLanguage);
                    if (model != null)
                    {
                        lock (lockList)
                        {
                            gridModels.AssociationsList.Add(model);
                        }
                    }
                }
            });

            // Only the list matching forDataQuality was filled, so the other one is left empty and
            // not returned.
            if (!forDataQuality)
            {
                return Json(gridModels.AssociationsList.ToDataSourceResult(request));
            }
            else
            {
                return Json(gridModels.DataQualitiyList.ToDataSourceResult(request));
            }
        }

        /// <summary>
        /// Worked cases: deleted, recoverable and recycle right gives a URL; deleted but not
        /// recoverable gives null whatever the rights; deleted and recoverable without the right
        /// gives null; not deleted always gives an AdvancedSheet URL.
        /// </summary>
        private string GenerateRedirectUrlForMetadata(MetadataInstance metadataInstance, INavigationRightsCache userRights, bool recycleBinRight)
        {
            //users way too often click on the button and nothing has been processed because the link redirects the user to the recycle bin
            if (metadataInstance.IsDeleted && !(metadataInstance.CanBeRecovered && recycleBinRight))
            {
                //we do not show some links whe metadata has been deleted
                //displaying the metadata requires the right on recybin,
                //ideally, we do not show the button when the user does not have the right on the recycle bin
                return null;
            }

            return MetadataUrlProvider.ComputeRedirectUrl(metadataInstance, userRights, MetadataRedirectionModes.AdvancedSheet);
        }

        /// <summary>
        /// Skips data quality definitions, definitions with any invisible element metadata type,
        /// and associations whose element metadata the user may not see. Pictures for every element
        /// type are cached before Load because the shared picture dictionary itself is handed to
        /// the row model.
        /// </summary>
        private ScheduleHistoryDetailAssociationsGridViewModel CreateAssociationResultModel(ScheduleExecutionResult result, AssociationInstance association,
                                                                                            ref Dictionary<long, MetadataInstance> metadataInstancesDictionary, Dictionary<long, bool> metadataInstancesAuthorized, Dictionary<long, string> metadataInstancesUrl,
                                                                                            INavigationRightsCache userRights, Language importLanguage)
        {
            if (association == null)
            {
                return null;
            }

            if (association.AssociationDefinition.IsDataQuality)
            {
                //ignore the data quality results
                return null;
            }

            // metadataTypes is a deferred query, evaluated again by All and by the foreach below;
            // both walk the same element definitions.
            var metadataTypes = association.AssociationDefinition.ElementDefinitions.Select(ed => ed.MetadataType);

            if (!metadataTypes.All(mt => mt.IsVisible))
            {
                //invisible metadata type, not null
                return null;
            }


            if (!UserHasRightsOnAssociatedMetadata(userRights, association, ref metadataInstancesDictionary, metadataInstancesAuthorized))
            {
                return null;
            }

            foreach (var metadataType in metadataTypes)
            {
                if (!_dicOfMetadataTypePicture.ContainsKey(metadataType.Id.Value))
                {
                    _dicOfMetadataTypePicture.TryAdd(metadataType.Id.Value, MetadataTypePictureService.GetPictureFor(metadataType, true));
                }
            }

            var model = new ScheduleHistoryDetailAssociationsGridViewModel(MetadataUrlProvider, FieldValueHistoryService);

            model.Load(result, association, ref metadataInstancesDictionary, metadataInstancesUrl, _dicOfMetadataTypePicture, importLanguage, new Dictionary<long, string>(), ValueListChoiceService);

            return model;
        }

        /// <summary>
        /// Mirrors the association builder but keeps only data quality definitions. It also
        /// resolves the definition's QualityValue and QualityDate fields for the row model.
        /// </summary>
        private ScheduleHistoryDetailDataQualityGridViewModel CreateDataQualityResultModel(ScheduleExecutionResult result, AssociationInstance association,
                                                                                           ref Dictionary<long, MetadataInstance> metadataInstancesDictionary, Dictionary<long, bool> metadataInstancesAuthorized, Dictionary<long, string> metadataInstancesUrl,
                                                                                           INavigationRightsCache userRights)
        {
            if (association == null)
            {
                return null;
            }

            if (!association.AssociationDefinition.IsDataQuality)
            {
                //ignore the results that are not data quality
                return null;
            }

            var metadataTypes = association.AssociationDefinition.ElementDefinitions.Select(ed => ed.MetadataType);

            if (!metadataTypes.All(mt => mt.IsVisible))
            {
                //invisible metadata type, not null
                return null;
            }


            if (!UserHasRightsOnAssociatedMetadata(userRights, association, ref metadataInstancesDictionary, metadataInstancesAuthorized))
            {
                return null;
            }

            foreach (var metadataType in metadataTypes)
            {
                if (!_dicOfMetadataTypePicture.ContainsKey(metadataType.Id.Value))
                {
                    _dicOfMetadataTypePicture.TryAdd(metadataType.Id.Value, MetadataTypePictureService.GetPictureFor(metadataType, true));
                }
            }

            Field qualityValueField;
            Field qualityDateField;
            // The cache check and the copy of both fields happen under one lock. This thread
            // therefore gets a pair from the same definition even if another thread switches the
            // cache to a different definition right after.
            lock (_dataQualityStructureLock)
            {
                InitializeDefinitionStructureForDataQuality(association.AssociationDefinition);
                qualityValueField = _qualityValueField;
                qualityDateField = _qualityDateField;
            }

            var model = new ScheduleHistoryDetailDataQualityGridViewModel(MetadataUrlProvider, FieldValueHistoryService);

            model.Load(result, association, ref metadataInstancesDictionary, metadataInstancesUrl, _dicOfMetadataTypePicture, qualityValueField, qualityDateField);

            return model;
        }

        /// <summary>
        /// The caller must hold _dataQualityStructureLock. The structure is reloaded only when the
        /// definition id differs from the cached one, and only one definition is remembered; for
        /// example, results on definitions 5, 5, 7, 5 load a structure three times. It is requested
        /// with all fields and categories shown, so the field lookup does not depend on visibility.
        /// </summary>
        private void InitializeDefinitionStructureForDataQuality(AssociationDefinition associationDefinition)
        {
            if (_loadedDefinitionId != associationDefinition.Id)
            {
                var structure = AssociationDefinitionStructureService.GetAssociationDefinitionStructure(new AssociationDefinitionStructureParameters(associationDefinition, true, FieldVisibilityFilter.ShowAll, CategoryVisibilityFilter.ShowAll));
                _qualityValueField = structure.FindField("QualityValue");
                _qualityDateField = structure.FindField("QualityDate");

                // The id is set last: if loading or a lookup throws, the id stays unchanged and
                // the next call tries again.
                _loadedDefinitionId = associationDefinition.Id;
            }
        }

        /// <summary>
        /// Relies on the precomputed authorisation map, where every element's metadata id must map
        /// to true. An id missing from the map makes the indexer throw, and a null MetadataId makes
        /// Value throw.
        /// </summary>
        private bool UserHasRightsOnAssociatedMetadata(INavigationRightsCache userRights, AssociationInstance association,
                                                       ref Dictionary<long, MetadataInstance> metadataInstancesDictionary, Dictionary<long, bool> metadataInstancesAuthorized)
        {
            //all metadata must be not null and visible
            var metadataIds = association.InstanceElements.Select(ie => ie.MetadataId);

            if (!metadataIds.All(m => metadataInstancesAuthorized[m.Value]))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns every result status as a drop-down item, with InternalName as the value and the
        /// translated label as the text.
        /// </summary>
        public IActionResult GetSchedulesExecutionResultStatus()
        {
            var schedulesExectutionResultStatus = ScheduleExecutionResultStatusService.GetAll();
            var schedulesExectutionResultStatusTypesForDropDownList = schedulesExectutionResultStatus
                    .Select(scheduleExecutionStatus => new SelectListItem()
                    {
                        Value = scheduleExecutionStatus.InternalName,
                        Text = scheduleExecutionStatus.GetLabel()
                    }).ToList();

            return Json(schedulesExectutionResultStatusTypesForDropDownList);
        }

        /// <summary>
        /// One NLog logger named after this class and shared by all instances.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
