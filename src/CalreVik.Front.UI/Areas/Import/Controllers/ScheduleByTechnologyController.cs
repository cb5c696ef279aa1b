using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities;
using CalreVik.Front.BLL.Notification;
using CalreVik.BLL.Services.Scheduling.Execution.Executor;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Import.Models.ScheduleByTechnologies;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using Microsoft.AspNetCore.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using CalreVik.BLL.Core.Entities.Scheduler;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    /// <summary>
    /// Contrôleur de l'application pour gérer les ordonnancements par connecteur
    /// </summary>
    /// <seealso cref="ScheduleControllerBase" />
    [Area("Import")]
    public class ScheduleByTechnologyController : ScheduleControllerBase
    {
        /// <summary>
        /// Actions Index
        /// </summary>
        [RequireAuthentication]
        public IActionResult Index()
        {
            return RedirectToAction("Index", "Home", new { area = "" });
        }

        /// <summary>
        /// Ouvre vue de gestion des ordonnancement par connecteur
        /// </summary>
        /// <returns>The action result.</returns>
        [HttpGet]
        [RequireAuthentication]
        public IActionResult Schedule(long id)
        {
            var scheduleTechnology = ScheduleTechnologyService.GetById(id);
            if (scheduleTechnology != null)
            {
                // Création du viewModel de la page
                var viewModel = new ScheduleByTechnologyViewModel(ContextAccessor)
                {
                    AreaLabel = "Import",
                    ControllerLabel = "ScheduleByTechnology",
                    ActionLabel = "Schedule",
                    DisplayingHelp = true,
                    DisplayingUserProfileButton = true,
                    ActiveActionTracking = true,
                    ActionTrackingContext = "Import",
                };

                // Récupération du sous-menu lié au connecteur
                var scheduleTechnologyMenu = ScheduleTechnologyMenuService
                    .GetByScheduleTechnology(scheduleTechnology.Id.Value);

                viewModel.ScheduleTechnologyId = scheduleTechnology.Id.Value;
                viewModel.ActiveMenu = scheduleTechnologyMenu.Menu.InternalName;
                viewModel.ScheduleTechnologyLabel = scheduleTechnology.GetLabel();


                if (!LicenceManagementService.IsConnectivityAvailable(scheduleTechnology.InternalName))
                {
                    return RedirectToAction(
                        "MissingModuleLicence",
                        "Licence",
                        new
                        {
                            area = "",
                            activeMenu = viewModel.ActiveMenu,
                            returnUrl = Url.RouteUrl(RouteData.Values)
                        });
                }

                var frequencot = ScheduleFrequencyService.GetByName("Immediate");
                viewModel.FrequencyScheduleImmediate = frequencot?.Id;

                return View("~/Areas/Import/Views/ScheduleByTechnologies/ScheduleByTechnology.cshtml", viewModel);
            }

            return RedirectToAction("Index", "Home", new { area = "" });
        }

        /// <summary>
        /// Récupère le contenu de la page de gestion des ordonnancements
        /// </summary>
        /// <param name="request">La requête passée par la grille DataSource</param>
        /// <param name="technologyId">The technology uid.</param>
        /// <returns>
        /// La page du résultat
        /// </returns>
        public IActionResult GetSchedule(long technologyId, [DataSourceRequest]
                                                          DataSourceRequest request)
        {
            // On récupère la liste des ordonnancements pour le domaine actif
            var models = new List<ScheduleGridViewModel>();

            var scheduleTechnology = ScheduleTechnologyService.GetById(technologyId);
            if (scheduleTechnology == null)
            {
                return Json(models.ToDataSourceResult(request));
            }

            if (!LicenceManagementService.IsConnectivityAvailable(scheduleTechnology.InternalName))
            {
                var scheduleTechnologyMenu = ScheduleTechnologyMenuService
                    .GetByScheduleTechnology(scheduleTechnology.Id.Value);
                return RedirectToAction(
                    "MissingModuleLicence",
                    "Licence",
                    new
                    {
                        area = "",
                        activeMenu = scheduleTechnologyMenu.Menu.InternalName,
                        returnUrl = Url.RouteUrl(RouteData.Values)
                    });
            }

            var schedules = ScheduleService.GetAllByTechnologyAndDomain(
                scheduleTechnology.Id.GetValueOrThrow(),
                NavigationContextManager.ActiveDomain.Id.GetValueOrThrow());

            foreach (var schedule in schedules)
            {
                var trigger = ScheduleTriggerService.GetById(schedule.ScheduleTriggerId);

                // Dernier ordonnancement en cours pour le schedule
                var activeExecution = ScheduleExecutionService.GetLastExecuting(schedule.Id.Value);

                // Paramètres de l'ordonnancement
                // On mixe le paramètres de configuration et les paramètres de connexion
                var settings = ScheduleSettingService.GetByScheduleWithoutDynamicParams(schedule.Id.Value).ToList();
                if (schedule.ScheduleConnectorId != null)
                {
                    settings.AddRange(ScheduleSettingService
                        .GetByConnectionWithoutDynamicParams(schedule.ScheduleConnectorId.Value));
                }

                var scheduleModel = new ScheduleGridViewModel(ContextAccessor);
                scheduleModel.Load(schedule, trigger, activeExecution, settings);

                models.Add(scheduleModel);
            }

            return Json(models.ToDataSourceResult(request));
        }

        /// <summary>
        /// Actions pour mettre à jour la priorité d'exécution des ordonnancements
        /// </summary>
        /// <param name="scheduleModels">Liste of ids of schedules.</param>
        /// <returns></returns>
        [HttpPost]
        public IActionResult UpdateSchedulePriorities(
            [DataSourceRequest] DataSourceRequest request,
            [Bind(Prefix = "models")] IEnumerable<ScheduleGridViewModel> scheduleModels)
        {
            var scheduleModelList = scheduleModels.ToList();
            if (!ModelState.IsValid)
            {
                return Json(scheduleModelList.ToDataSourceResult(request, ModelState));
            }

            // On applique la nouvelle priorité dans le planificateur
            var reschedulingResults = SchedulingExecutorService.SetPriorities(
                scheduleModelList.ToDictionary(k => k.Id, v => v.Priority));

            // On récupère la liste des ordonnancements potentiellement en erreur
            foreach (var schedulingResult in reschedulingResults)
            {

                if (schedulingResult.ResultStatus
                    != SchedulingExecutorServiceResultEnum.UpdatePrioritySuccess)
                {
                    // On met la priorité dans la vue
                    foreach (var scheduleInError in schedulingResult.Schedules)
                    {
                        // On met la priorité dans la ScheduleModelist pour ne pas modifier le reste de la page
                        var scheduleList = scheduleModelList.FirstOrDefault(s => s.Id == scheduleInError.Id);

                        if (scheduleList != null)
                        {
                            scheduleList.Priority = (int?)scheduleInError.Priority ?? scheduleList.Priority;
                        }
                    }
                    continue;
                }

                SchedulesManagementService.UpdatePriorities(scheduleModelList.ToDictionary(k => k.Id, v => v.Priority));
            }

            return Json(scheduleModelList.ToDataSourceResult(request, ModelState));
        }

        /// <summary>
        /// Método para validar se os agendamentos selecionados podem ser abortados.
        /// </summary>
        /// <param name="scheduleIds">Id dos agendamentos.</param>
        /// <returns>Verdadeiro se puderem ser abortados.</returns>
        [HttpPost]
        public bool SchedulesCanBeAborted([Bind(Prefix = "scheduleIds")] List<long> scheduleIds)
        {
            var scheduleCanBeAborted = ScheduleExecutionService.SchedulesCanBeAborted(scheduleIds);
            return scheduleCanBeAborted;
        }

        /// <summary>
        /// Método para validar se os agendamentos selecionados podem ser exucutados.
        /// </summary>
        /// <param name="scheduleIds">Id dos agendamentos.</param>
        /// <returns>Verdadeiro se puderem ser exucutados.</returns>
        [HttpPost]
        public bool SchedulesCanBeExecuted([Bind(Prefix = "scheduleIds")] List<long> scheduleIds)
        {
            var scheduleCanBeAborted = ScheduleExecutionService.ScheduleCanBeExecuted(scheduleIds);
            return scheduleCanBeAborted;
        }

        /// <summary>
        /// Método para validar se os agendamentos selecionados podem ser pausados.
        /// </summary>
        /// <param name="scheduleIds">Id dos agendamentos.</param>
        /// <returns>Verdadeiro se puderem ser pausados.</returns>
        [HttpPost]
        public bool SchedulesCanBePaused([Bind(Prefix = "scheduleIds")] List<long> scheduleIds)
        {
            var scheduleCanBePaused = ScheduleService.SchedulesCanBePaused(scheduleIds);
            return scheduleCanBePaused;
        }

        /// <summary>
        /// Método para validar se os agendamentos selecionados podem ser habilitados.
        /// </summary>
        /// <param name="scheduleIds">Id dos agendamentos.</param>
        /// <returns>Verdadeiro se puderem ser habilitados.</returns>
        [HttpPost]
        public bool SchedulesCanBeEnabled([Bind(Prefix = "scheduleIds")] List<long> scheduleIds)
        {
            var scheduleCanBeEnabled = ScheduleService.SchedulesCanBeEnabled(scheduleIds);
            return scheduleCanBeEnabled;
        }

        /// <summary>
        /// Exclusão logica do agendamento visualizado ná tela
        /// </summary>
        /// <param name="schedulesId">ids dos agendamentos.</param>
        /// <returns>OK result se o processo foi concluido com sucesso</returns>
        [HttpPost]
        public IActionResult DeleteSchedule(List<long> schedulesId)
        {
            var userNotifications = new List<UserNotification>();
            var successMessage = string.Empty;
            var erroMessage = string.Empty;

            foreach (var scheduleId in schedulesId)
            {
                var schedule = ScheduleService.GetById(scheduleId, true);

                if (schedule != null)
                {
                    var resultForScheduleService = SchedulesManagementService
                            .DeleteLogical(schedule.Id.Value, NavigationContextManager.User.Id);

                    if (resultForScheduleService.ScheduleManagementResultEnum == ScheduleManagementResultEnum.DeleteSuccess)
                    {
                        successMessage += $"{resultForScheduleService.Alias} ;";
                    }
                    else if (resultForScheduleService.ScheduleManagementResultEnum == ScheduleManagementResultEnum.Error)
                    {
                        erroMessage += $"{resultForScheduleService.Alias} ;";
                    }
                }
            }

            if (!string.IsNullOrEmpty(successMessage))
            {
                userNotifications.Add(new UserNotification
                {
                    Type = "success",
                    Message = ScheduleManagementResultEnum.DeleteSuccess.GetDescription(),
                    NameEntity = successMessage.TrimEnd(';', ' ')
                });
            }

            if (!string.IsNullOrEmpty(erroMessage))
            {
                userNotifications.Add(new UserNotification
                {
                    Type = "error",
                    Message = ScheduleManagementResultEnum.DeleteError.GetDescription(),
                    NameEntity = erroMessage.TrimEnd(';', ' ')
                });
            }

            return Json(userNotifications);
        }
    }
}
