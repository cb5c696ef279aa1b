/*
 * Serves the dashboard page and the partial views and JSON it loads afterwards, all scoped to the
 * signed-in user's domains, selected roles and read rights. Index builds the page model with the
 * user's active domain ids and a flag for read access to the "Subjects" metadata type. The POST
 * actions take a list of domain ids, such as the ones Index puts in the model. They return an
 * "Informations" instance count, a six-month weekly created/updated graph, the latest live
 * instances, and up to six recent user comments. Each action reads the navigation rights cache and
 * the selected role ids afresh from the providers, so results follow the user's current role
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Kendo.Mvc.Extensions;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.UserComments;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.UserComments;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.Contracts.Constants.Stored_procedure;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.Widgets;
using CalreVik.Front.UI.Areas.Common.Controllers;
using CalreVik.Front.UI.Areas.Dashboard.Models;
using CalreVik.Front.UI.Areas.Common.Models;
using CalreVik.Front.UI.Controllers;
using Microsoft.AspNetCore.Mvc;
using NLog;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Collections.MetadataInstances;
using Math = System.Math;

namespace CalreVik.Front.UI.Areas.Dashboard.Controllers
{
    /// <summary>
    /// Services used here, such as MetadataTypeService, NavigationContextManager, WorkflowEngine
    /// and MetadataUrlProvider, are not declared in this class. They come from the base controller,
    /// along with the stored-procedure helpers GenerateParametersForStoredProcedure and
    /// GetDomainIdsAndRoleIdsForMetadataType.
    /// </summary>
    [Area("Dashboard")]
    public class DashboardController : MetadataListFromStoredProcedureControllerBase
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Nothing is set up here; every dependency is reached through inherited properties when an
        /// action runs.
        /// </summary>
        public DashboardController()
        {
        }

        [RequireAuthenticationAttribute]
        public IActionResult Index()
        {
            INavigationRightsCache rights = ActiveUserRightsProvider.GetNavigationRights();

            DashboardViewModel model = new DashboardViewModel(ContextAccessor, WelcomeService,
                                                              UITranslationProvider, NavigationContextManager.User.FirstName)
                                           {
                                               ActionLabel = "Index",
                                               ControllerLabel = "Dashboard",
                                               AreaLabel = "Dashboard",
                                               DisplayingHelp = true,
                                               DisplayingWelcomeMessage = true,
                                               DisplayingTagsBelowSearchBar = true,
                                               DisplayingRightMenu = true,
                                               RightMenuContext = RightMenuContextMenu.Dashboard,
                                               UseChartJsLibrary = true,
                                           };

            // The domain list depends on whether the user has portal access, which decides which
            // domains the later AJAX calls are scoped to.
            List<long> domainIds = GetActiveDomainIdsForPortal(rights);

            // Only a boolean is stored, so the view knows whether any selected role can read
            // Subjects in these domains, not which domains allow it.
            model.HasSubjectsRights = DefineRightSubject(rights, domainIds);

            model.DomainIds = domainIds;

            model.ActiveMenuPath = GetDefaultActiveMenuPath(rights);
            
            return View(model);
        }

        /// <summary>
        /// Returns true when at least one rights entry grants read on the "Subjects" type, for a
        /// role currently selected in the navigation context and a domain in domainIds. RoleId and
        /// DomainId are read with .Value, so an entry lacking either would throw rather than be
        /// skipped.
        /// </summary>
        private bool DefineRightSubject(INavigationRightsCache rights, List<long> domainIds)
        {
            List<long> selectedRoles = NavigationContextManager.SelectedRoleIds.ToList();
            var metadataTypeSubjects = MetadataTypeService.GetByName("Subjects");
            List<long> domainIdsWithSubjectsRights = rights.AllUserDomainRoleMetadataRights
                                  .Where(drmr => drmr.AllowRead
                                                 && drmr.MetadataTypeId == metadataTypeSubjects.Id
                                                 && selectedRoles.Contains(drmr.RoleId.Value)
                                                 && domainIds.Contains(drmr.DomainId.Value))
                                  .Select(drmr => drmr.DomainId.Value)
                                  .Distinct()
                                  .ToList();

            return domainIdsWithSubjectsRights.Any();
        }

        #region AJAX methods

        [HttpPost]
        public IActionResult LoadStatistics(List<long> domainIds)
        {
            DashboardStatisticsViewModel model = null;
            MetadataType informationType = MetadataTypeService.GetByName("Informations");
            
            // An empty domain list skips the database entirely and falls through to the zero-count
            // model below.
            if (domainIds.Any())
            {
                // Maps each requested domain to the role ids allowed for the Informations type. An
                // empty map means no usable domain/role pair exists, so the count query is skipped
                // as well.
                Dictionary<long, List<long>> domainsAndRoles = GetDomainIdsAndRoleIdsForMetadataType(domainIds, informationType.Id.Value, false);

                if (domainsAndRoles.Any())
                {
                    MetadataInstanceListParameters parameters = GenerateParametersForStoredProcedure(informationType.Id.Value, domainsAndRoles, StoredProcedureRequestModeEnum.ONLY_COUNT);
                    MetadataInstancesList metadataInstancesList = MetadataInstanceService.GetFilteredAndSortedMetadataList(parameters);

                    model = GetStatisticsForDashboard(metadataInstancesList.NumberOfResults, informationType, domainIds);
                }
            }

            // Reached when no domain was given or no domain/role pair qualified. A model is still
            // built with 0, so the partial always renders with the type label and rights flag.
            if(model == null)
            {
                model = GetStatisticsForDashboard(0, informationType, domainIds);
            }
            
            return PartialView("~/Areas/Dashboard/Views/_MetadataInstanceStatistics.cshtml", model);
        }

        [HttpPost]
        public IActionResult LoadStatisticsGraph(List<long> domainIds)
        {
            if (domainIds.Any())
            {
                // Workflow states the user may see; only instances in these states are fetched
                // below.
                List<long> allowedStates =
                    WorkflowEngine.GetAllowedState(NavigationContextManager.User)
                                  .ToList();

                MetadataType informationType = MetadataTypeService.GetByName("Informations");

                // The cutoff is both the graph's left edge and the date passed to the instance
                // query, so the axis and the data cover the same window.
                DateTime nonDeletedBefore = DateTime.Now.AddMonths(-6);
                INavigationRightsCache rights = ActiveUserRightsProvider.GetNavigationRights();

                List<long> selectedRoles = NavigationContextManager.SelectedRoleIds.ToList();
                IEnumerable<RoleAndDomain> allActiveDomainRolesProvider = UserSecurityService.GetOwnedRoleAndDomains(NavigationContextManager.User);
                // Keeps only owned role/domain pairs whose domain was requested and whose role is
                // currently selected. This lets rights held through unselected roles be ignored.
                List<RoleAndDomain> allActiveDomainRoles =
                    allActiveDomainRolesProvider.Where(
                        dr => domainIds.Contains(dr.DomainId.Value) && selectedRoles.Contains(dr.RoleId.Value))
                                                .ToList();


                // A domain is included only if one of those pairs has a read right on the
                // Informations type in that exact domain and role. Requested domains without such
                // a right contribute no instances.
                List<long> domainIdsToInclude = rights.AllUserDomainRoleMetadataRights
                                                .Where(drmr => allActiveDomainRoles.Any(dr => dr.DomainId == drmr.DomainId && dr.RoleId == drmr.RoleId)
                                                               && drmr.MetadataTypeId == informationType.Id
                                                               && drmr.AllowRead)
                                                .Select(drmr => drmr.DomainId.Value)
                                                .Distinct()
                                                .ToList();

                List<MetadataInstance> metadataInstancesFromDb = MetadataInstanceService.GetForSingleMetadataType(informationType.Id.Value, allowedStates, domainIdsToInclude, null, nonDeletedBefore).ToList();
                // The axis must be built before the values, because the per-week counts are keyed
                // by the axis dates.
                DashboardStatisticsGraphViewModel model = GetStatisticsGraphForDashboard(nonDeletedBefore);
                BuildStatisticsGraphValuesOfMetadataAddedAndUpdated(model, metadataInstancesFromDb);

                // Calcul de la valeur max maximorum (;)) pour le graphique
                long maxNumberOfMetadataCreated = model.NumbersOfMetadataInstancesAddedByWeeks.Values.Max();
                // The axis always has at least one point, since its loop starts at the current
                // time, which is later than the cutoff computed above. Max therefore never runs on
                // an empty dictionary.
                long maxNumberOfMetadataUpdated = model.NumbersOfMetadataInstancesUpdatedByWeeks.Values.Max();

                long maxNumberOfMetadata = Math.Max(maxNumberOfMetadataCreated, maxNumberOfMetadataUpdated);
                // The vertical scale never drops below 10. A busiest week of 4 gives a maximum of
                // 10, while a busiest week of 37 keeps 37.
                model.NumberMaxForGraph = maxNumberOfMetadata < 10 ? 10 : maxNumberOfMetadata;
                
                return PartialView("~/Areas/Dashboard/Views/_MetadataInstanceStatisticsGraph.cshtml", model);
            }

            return new EmptyResult();
        }

        [HttpPost]
        public IActionResult LoadLiveMetadataInstance(List<long> domainIds)
        {
            if (domainIds.Any())
            {
                MetadataType informationType = MetadataTypeService.GetByName("Informations");
                Dictionary<long, List<long>> domainsAndRoles = GetDomainIdsAndRoleIdsForMetadataType(domainIds, informationType.Id.Value, false);

                var metadataInstancesList = new List<StoredProcedureResultMappedForWidget>();
                if (domainsAndRoles.Any())
                {
                    // Unlike the counter, this query runs in ALL mode so rows come back, limited
                    // by Take and sorted by the calculated last-action time before they are
                    // mapped.
                    MetadataInstanceListParameters parameters = GenerateParametersForStoredProcedure(informationType.Id.Value, domainsAndRoles, StoredProcedureRequestModeEnum.ALL);
                    parameters.Take = 13;
                    parameters.GenerateOrderByClause(new Dictionary<string, StoredProcedureRequestOrderByEnum> { { "LastActionTime_Calculated", StoredProcedureRequestOrderByEnum.DESC } });

                    MetadataInstancesList metadataInstancesResultsList = MetadataInstanceService.GetFilteredAndSortedMetadataList(parameters);
                    metadataInstancesList = LoadingResultMapped(metadataInstancesResultsList);
                }

                // Only the ids are taken from the stored-procedure rows; full instances are then
                // reloaded from the database for the view models. When no domain/role pair
                // qualified, this list is empty and the reload receives no ids.
                List<long> metadataInstanceIds = metadataInstancesList.Select(m => m.Id.Value).ToList();
                List<MetadataInstance> metadataInstancesFromDb = MetadataInstanceService.GetByIdsFromDataBase(metadataInstanceIds, true);

                // The helper drops instances without a redirect URL and re-sorts by ActionTime, so
                // the order shown does not depend on the order the reload returns.
                DashboardLiveMetadataInstancesViewModel model = GetLatestCreatedAndUpdatedMetadataInstances(metadataInstancesFromDb);
                return PartialView("~/Areas/Dashboard/Views/_LiveMetadataInstances.cshtml", model);
            }

            return new EmptyResult();
        }

        [HttpPost]
        public IActionResult TopUserComments()
        {
            UserCommentsListViewModel result = new UserCommentsListViewModel();
            result.ForDashboard = true;

            var userCommentsAll = UserCommentService.GetAll()
                                                    .OrderByDescending(u => u.CreationTime);

            var rights = ActiveUserRightsProvider.GetNavigationRights();
            List<long> selectedRoles = NavigationContextManager.SelectedRoleIds.ToList();
            // Cast to nullable longs; the long passed to Contains below is converted implicitly,
            // so the membership test works on values.
            var activeDomains = NavigationContextManager.ActiveDomainsForPortal
                                                        .Cast<long?>()
                                                        .ToList();
            List<DomainRoleMetadataRights> userRights = rights.AllUserDomainRoleMetadataRights;
            // Read rights restricted to selected roles and active domains. The per-instance check
            // further down is made against this reduced list.
            List<DomainRoleMetadataRights> activeRights =
                userRights.Where(drmr => drmr.AllowRead
                                         && selectedRoles.Contains(drmr.RoleId.Value)
                                         && activeDomains.Contains(drmr.DomainId.Value))
                          .ToList();

            List<long> allowedState = WorkflowEngine.GetAllowedState(NavigationContextManager.User)
                                                    .ToList();

            Dictionary<long, MetadataInstance> metadataInstances = new Dictionary<long, MetadataInstance>();
            Dictionary<long, UserCommentsRight> userCommentsRights = new Dictionary<long, UserCommentsRight>();

            // All referenced instances are fetched in one call, then matched per comment in
            // memory. MetadataId is read with .Value, so every comment must carry one.
            List<long> inMetadataIds = userCommentsAll.Select(c => c.MetadataId.Value).ToList();
            List<MetadataInstance> allMetadatas = MetadataInstanceService.GetByIdsFromDataBase(inMetadataIds, true);
            foreach (UserComment userComment in userCommentsAll)
            {
                // Linear search over the loaded instances for each comment. A comment whose
                // instance was not returned gets null and is skipped.
                MetadataInstance metadata = allMetadatas.Where(m => m.Id.Value == userComment.MetadataId.Value)
                                                        .FirstOrDefault();
                if (metadata != null
                    && !metadata.IsDeleted)
                {
                    UserCommentsRight userCommentRight;
                    long metadataDomainId = metadata.GetDomainId().Value;
                    // Comment rights are cached per domain, so GetRightForDomain runs once per
                    // distinct domain, however many comments point into it.
                    if (userCommentsRights.ContainsKey(metadataDomainId))
                    {
                        userCommentRight = userCommentsRights[metadataDomainId];
                    }
                    else
                    {
                        userCommentRight = UserCommentsRightService.GetRightForDomain(rights, metadataDomainId);
                        userCommentsRights.Add(metadataDomainId, userCommentRight);
                    }

                    // Both the domain-level comment read right and membership of the instance's
                    // domain in the active portal domains are required.
                    if (userCommentRight.Read &&
                        activeDomains.Contains(metadata.GetDomainId()
                                                       .GetValueOrThrow()))
                    {
                        // Instances without a state pass this check; only those with a state
                        // outside the user's allowed states are skipped.
                        if (metadata.StateId.HasValue &&
                            !allowedState.Contains(metadata.StateId.Value))
                            continue;

                        // The instance's own metadata type must also be readable by a selected
                        // role in the instance's domain, not just some type in that domain.
                        if (activeRights.Any(ur =>
                                                 ur.MetadataTypeId ==
                                                 metadata.MetadataTypeId
                                                 && selectedRoles.Contains(ur.RoleId.Value)
                                                 && metadataDomainId == ur.DomainId.Value))
                        {
                            UserCommentViewModel userCommentViewModel = CreateCommentModel(userComment, rights,
                                                                                           metadata);
                            // A comment is kept only when a redirect URL could be computed for its
                            // instance, so every listed comment links somewhere.
                            if (!string.IsNullOrEmpty(userCommentViewModel.RedirectUrl))
                                result.Comments.Add(userCommentViewModel);

                            // The limit is checked after each added comment, so at most six
                            // comments are returned and scanning stops as soon as the sixth is in.
                            if (result.Comments.Count == 6)
                                break;
                        }
                    }
                }
            }

            return Json(result);
        }

        #endregion

        /// <summary>
        /// Without portal and advanced-module access the model is returned with default values,
        /// leaving the label, type id and rights flag unset.
        /// </summary>
        private DashboardStatisticsViewModel GetStatisticsForDashboard(long numberOfMetadata, MetadataType informationType, List<long> domainIds)
        {
            DashboardStatisticsViewModel model = new DashboardStatisticsViewModel();

            INavigationRightsCache rights = ActiveUserRightsProvider.GetNavigationRights();
            if (!rights.HavePortalAccess &&
                !rights.HaveAdvancedModuleAccess)
            {
                return model;
            }

            // The custom format pads to twelve digits with literal spaces as thousands groups.
            // Trimming leading zeros and spaces leaves the grouped number: 1234 gives "000 000 001
            // 234", which becomes "1 234".
            string numberOfMetadataInstancesLabel = numberOfMetadata.ToString("000 000 000 000");
            numberOfMetadataInstancesLabel = numberOfMetadataInstancesLabel.TrimStart('0', ' ');
            // A count of 0 trims down to an empty string, so it is put back as "0".
            if (string.IsNullOrEmpty(numberOfMetadataInstancesLabel))
            {
                numberOfMetadataInstancesLabel = "0";
            }

            model.MetadataTypeId = informationType.Id.Value;
            model.MetadataTypeMainLabel = informationType.GetLabel();
            model.NumberOfMetadataInstances = numberOfMetadata;
            model.NumberOfMetadataInstancesLabel = numberOfMetadataInstancesLabel;

            // This flag checks read rights on Informations in the requested domains for any role
            // held, not only the selected ones.
            model.UserHasRights = rights.AllUserDomainRoleMetadataRights
                                        .Any(drmr => drmr.MetadataTypeId == informationType.Id
                                                     && drmr.AllowRead
                                                     && domainIds.Contains(drmr.DomainId.Value));

            return model;
        }

        /// <summary>
        /// Turns reloaded instances into dashboard entries. The field value evaluator is given its
        /// portal context once and shared by every entry view model.
        /// </summary>
        private DashboardLiveMetadataInstancesViewModel GetLatestCreatedAndUpdatedMetadataInstances(List<MetadataInstance> allMetadataInstances)
        {
            DashboardLiveMetadataInstancesViewModel result = new DashboardLiveMetadataInstancesViewModel();
            INavigationRightsCache rights = ActiveUserRightsProvider.GetNavigationRights();
            IFieldValueEvaluator fieldValueEvaluator = GetService<IFieldValueEvaluator>();
            fieldValueEvaluator.SetContext(MetadataConsultationModes.Portal, new UserRights(rights),
                                            NavigationContextManager.User);
            foreach (MetadataInstance metadataInstance in allMetadataInstances)
            {
                // An empty redirect URL means no portal recap target exists for this user, and the
                // instance is left out of the list.
                string redirectUrl = MetadataUrlProvider.ComputeRedirectUrl(metadataInstance, rights, MetadataRedirectionModes.PortalRecap);

                if (!string.IsNullOrEmpty(redirectUrl))
                {
                    DashboardCreatedAndUpdatedMetadataInstancesViewModel viewModel = new DashboardCreatedAndUpdatedMetadataInstancesViewModel(fieldValueEvaluator, ContextAccessor);
                    viewModel.Load(metadataInstance,
                                   TranslationContext,
                                   UserService,
                                   rights,
                                   NavigationContextManager,
                                   MetadataInstanceService,
                                   MetadataUrlProvider,
                                   UpdateWorkflowService,
                                   MetadataInstanceHierarchyService,
                                   WorkflowEngine,
                                   ValueListChoiceService);
                    viewModel.RedirectUrl = redirectUrl;
                    result.DashboardCreatedAndUpdatedMetadataInstancesViewModels.Add(viewModel);
                }
            }

            // Sorting by ActionTime descending and keeping 13 gives the final order and size,
            // whatever order the instances arrived in.
            result.DashboardCreatedAndUpdatedMetadataInstancesViewModels = result.DashboardCreatedAndUpdatedMetadataInstancesViewModels
                                                                                 .OrderByDescending(x=> x.ActionTime)
                                                                                 .Take(13)
                                                                                 .ToList();
            return result;
        }

        /// <summary>
        /// Builds one comment entry. SetContext is called before Load, and the redirect URL
        /// computed here is what TopUserComments tests to decide whether to keep the entry.
        /// </summary>
        private UserCommentViewModel CreateCommentModel(UserComment userComment, INavigationRightsCache rights,
                                                        MetadataInstance metadataInstance)
        {
            UserCommentViewModel model = new UserCommentViewModel(UITranslationProvider, UserService,
                                                                  TagTransformationManager, ActiveUserRightsProvider,
                                                                  MetadataInstanceService, 
                                                                  MetadataTypePictureService, DataTypeService);

            model.SetContext();

            // The second argument is passed as null; the entry is loaded for rendering against the
            // comment's own instance.
            model.Load(userComment, null, metadataInstance,DataUsageEnum.ForRendering);
            model.RedirectUrl = MetadataUrlProvider.ComputeRedirectUrl(metadataInstance, rights, MetadataRedirectionModes.PortalRecap);
            model.RedirectMetadata = true;

            // The author picture is attached only when the comment records a creator id and that
            // user still exists; otherwise CreateUser stays unset.
            if (userComment.CreationUserId.HasValue)
            {
                User creationUser = UserService.GetById(userComment.CreationUserId.Value);
                if (creationUser != null)
                {
                    model.CreateUser = new UserPictureGridViewModel(creationUser,
                                                                    CalreVik.Front.BLL.Security.UserManagement.UserPicture
                                                                        .UserPicturePredefinedFormats.Medium,
                                                                    UserPictureService);
                }
            }

            return model;
        }

        /// <summary>
        /// Produces the x-axis as points seven days apart, walking back from now while each point
        /// is still later than the cutoff. With a cutoff six months back this gives roughly 26 or
        /// 27 points.
        /// </summary>
        private DashboardStatisticsGraphViewModel GetStatisticsGraphForDashboard(DateTime nonDeletedBeforeDateTime)
        {
            // la lib JS que l'on utilise pour afficher le graphique fonctionne avec des points (X, Y) pour chaque ligne
            // comme X correspond à une valeur numérique ou une date, il faudrait soit une valeur par jour sur 6 mois, ce qui serait trop long et donc forcer le scrool horizontal
            // sois une métrique qui change en fonction du nombre de donnée sur 6 mois (par jours pour les petits gestionnaire, par semaine ou par mois pour les plus gros)
            // afin de ne pas avoir à recalculer le nombre de métadonnées actives sur les 6 derniers mois vu qu'elles ne changent pas en fonction de cette valeur métrique
            // on choisit de calculer manuellement ces dates afin de pouvoir ensuite les utiliser sans faire d'autre calcul

            // astuce pour avoir des cycles de 7 jours, on prend la date d'aujourd'hui et on bouge de 7 jours jusqu'à arriver sur le nombre de dates maximum
            // que l'on a calculer au préalable (max - 6 mois) avec le nombre de jours entre maintenant et max == le nombre de cycles de 7 jours
            DashboardStatisticsGraphViewModel model = new DashboardStatisticsGraphViewModel();

            // astuce pour avoir des cycles de 7 jours, on prend la date d'aujourd'hui et on bouge de 7 jours jusqu'à arriver sur le nombre de dates maximum
            // que l'on a calculer au préalable (max - 6 mois)

            for (DateTime now = DateTime.Now; now > nonDeletedBeforeDateTime; now = now.AddDays(-7))
            {
                // à chaque tour, on diminue la valeur par 7 pour arriver sur les bonnes valeurs
                model.AxeX.Add(now);
            }

            // The loop adds points newest first. Ascending order is required because the value
            // builder uses each point as the start of the next interval.
            model.AxeX = model.AxeX.OrderBy(x => x).ToList();
            return model;
        }

        /// <summary>
        /// For each axis point, in ascending order, counts instances active at that point that were
        /// created, or had a field value created, since the previous point. The first point looks
        /// back seven days.
        /// </summary>
        private void BuildStatisticsGraphValuesOfMetadataAddedAndUpdated(DashboardStatisticsGraphViewModel model,
                                                                         List<MetadataInstance> metadataInstances)
        {
            Dictionary<DateTime, long> numbersOfMetadataInstancesUsefullAndUpdatedByWeeks = new Dictionary<DateTime, long>();
            DateTime? dateTimeStart = null;
            foreach (DateTime dateAxeX in model.AxeX)
            {
                // Active at a point means created at or before it and either never deleted or
                // deleted after it. An instance created three days before a point and deleted one
                // day after it counts as active.
                List<MetadataInstance> metadataActives =
                    metadataInstances.Where(m => m.CreationTime <= dateAxeX &&
                                                 (!m.DeleteTime.HasValue || m.DeleteTime.HasValue && m.DeleteTime > dateAxeX))
                                     .ToList();

                // on compte le nb de métadonnées ajoutées dans l'interval [7jours avant le $dateEnd, $dateEnd]
                BuildStatisticsGraphValuesOfMetadataAdded(model, metadataActives, dateAxeX, dateTimeStart);

                // on compte le nb de metadonnées actives dont une valeur a été créée entre les 2 dates $dateStart et $dateEnd
                BuildStatisticsGraphValuesOfMetadataUpdated(model, metadataActives, dateAxeX, dateTimeStart);

                dateTimeStart = dateAxeX; // dernière valeur pour la boucle mais plus grande date (derniers 7 jours)
            }
        }

        /// <summary>
        /// Counts instances whose creation time lies in the closed interval from start to end. A
        /// null start falls back to seven days before the end, which only happens for the first
        /// axis point.
        /// </summary>
        private void BuildStatisticsGraphValuesOfMetadataAdded(DashboardStatisticsGraphViewModel model, List<MetadataInstance> metadataInstances,
                                                               DateTime dateTimeEnd, DateTime? dateTimeStart = null)
        {
            if (dateTimeStart == null)
            {
                dateTimeStart = dateTimeEnd.AddDays(-7);
            }

            int numberOfMetadataInstanceAdded =
                metadataInstances.Where(mi => mi.CreationTime <= dateTimeEnd
                                              && mi.CreationTime >= dateTimeStart)
                                 .Count();
            
            // Keyed by the axis date; Add throws on a repeated key, which cannot occur here
            // because the axis points are seven days apart.
            model.NumbersOfMetadataInstancesAddedByWeeks.Add(dateTimeEnd, numberOfMetadataInstanceAdded);
        }

        /// <summary>
        /// Counts active instances having at least one field value created within the interval. An
        /// instance with several such values still adds one.
        /// </summary>
        private void BuildStatisticsGraphValuesOfMetadataUpdated(DashboardStatisticsGraphViewModel model, List<MetadataInstance> metadataInstances, DateTime dateTimeEnd, DateTime? dateTimeStart = null)
        {
            long numberOfMetadataInstanceUpdated = 0;

            if (dateTimeStart == null)
                dateTimeStart = dateTimeEnd.AddDays(-7);

            foreach (MetadataInstance metadataInstance in metadataInstances)
            {
                // chaque métadonnée n'est comptée qu'une fois par série de 7 jours
                IEnumerable<FieldValue> fieldValuesList = metadataInstance.FieldValues.GetList(FieldValuesFilterEnum.All);
                // All field values are examined, whatever their filter category, and both interval
                // bounds are inclusive.
                if (fieldValuesList.Any(fv => fv.CreationTime <= dateTimeEnd
                                              && fv.CreationTime >= dateTimeStart))
                {
                    numberOfMetadataInstanceUpdated++;
                }
            }

            model.NumbersOfMetadataInstancesUpdatedByWeeks.Add(dateTimeEnd, numberOfMetadataInstanceUpdated);
        }

        /// <summary>
        /// Maps every DataRow of the stored-procedure result into a widget result object through
        /// its own Load, keeping the row order.
        /// </summary>
        private List<StoredProcedureResultMappedForWidget> LoadingResultMapped(MetadataInstancesList dataTable)
        {
            List<StoredProcedureResultMappedForWidget> result = new List<StoredProcedureResultMappedForWidget>();

            foreach (DataRow dataRow in dataTable.Results)
            {
                StoredProcedureResultMappedForWidget currentResult = new StoredProcedureResultMappedForWidget();

                currentResult.Load(dataRow);
                result.Add(currentResult);
            }

            return result;
        }

        /// <summary>
        /// With portal access this returns the domains active in the navigation context. Otherwise
        /// it returns the domain of every role/domain pair the user holds, so a domain held through
        /// several roles appears several times.
        /// </summary>
        private List<long> GetActiveDomainIdsForPortal(INavigationRightsCache rights)
        {
            List<long> results;

            if (rights.HavePortalAccess)
            {
                results = NavigationContextManager.ActiveDomainsForPortal.ToList();
            }
            else
            {
                results = rights.AllUserRoleAndDomains
                        .Select(rd => rd.DomainId.Value).ToList();
            }

            return results;
        }
    }
}
